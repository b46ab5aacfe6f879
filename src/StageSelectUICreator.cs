/*
 * Keeps one instance of this component on Awake, removing the component, not its object, from any
 * duplicate.
 */
using UnityEngine;

public class StageSelectUICreator : SingletonMonoBehaviour<StageSelectUICreator>
{
    [SerializeField]
    private GameObject _stageSelectPanel;

    const int BUTTON_NUM_FOR_UNION = 20;

    const int UNION_MOVE_DISTANCE = 700;

    void Awake()
    {
        if (this != SingletonMonoBehaviour<StageSelectUICreator>.Instance)
        {
            Destroy(this);
            return;
        }
    }
}
