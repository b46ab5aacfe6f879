namespace Play
{
    public static class AudioResources
    {
        public static void Register() { }
    }
}
