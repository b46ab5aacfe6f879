namespace Play
{
    public static class GamePrefabs
    {
        public static void Register() { }
    }
}
