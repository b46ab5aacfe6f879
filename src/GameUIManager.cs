/*
 * Updates the progress bar and the percentage label every frame from MapManager's distance
 * fraction, and keeps a result label hidden until GameManager asks to show it.
 */
using UnityEngine;

public class GameUIManager : SingletonMonoBehaviour<GameUIManager>
{
    [SerializeField]
    private GameObject _pausePanel;
    public GameObject PausePanel
    {
        get { return _pausePanel; }
    }
    
    [SerializeField]
    private UIProgressBar _distanceBar;
    [SerializeField]
    private UILabel _distancePerLabel;
	
	[SerializeField]
	private GameHelp _help;
	public GameHelp Help
    {
        get { return _help; }
    }
    
    [SerializeField]
	private UILabel _resultLabel;

    void Awake()
    {
        if (this != SingletonMonoBehaviour<GameUIManager>.Instance)
        {
            Destroy(gameObject);
            return;
        }
		
		// The label stays hidden at zero scale until ShowResultLabel enables it and its scale
		// tween.
		_resultLabel.gameObject.SetActive(false);
		_resultLabel.transform.localScale = Vector3.zero;
    }

    void LateUpdate()
    {
        if (SingletonMonoBehaviour<PlayerController>.Instance.Player == null) return;

        float per = SingletonMonoBehaviour<MapManager>.Instance.GetDistancePer();
        _distanceBar.value = per;
        // Example: a fraction of 0.456 becomes 45.6, which rounds to 46 and shows "46%".
        _distancePerLabel.text = Mathf.RoundToInt(per * 100).ToString()+"%";
		// The result label copies the text each frame, so when it is shown it holds the latest
		// percentage.
		_resultLabel.text = _distancePerLabel.text;
    }
	
	public void ShowResultLabel()
	{
		_resultLabel.gameObject.SetActive(true);
		_resultLabel.GetComponent<TweenScale>().enabled = true;
		// Resetting the tween makes the label's scale animation play from its start each time.
		_resultLabel.GetComponent<TweenScale>().ResetToBeginning();
	}
}
