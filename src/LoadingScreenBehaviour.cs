/*
 * Runs a curtain between scenes. The screen plays LoadingIn, loads the empty scene, then loads
 * nextScene. Once that load finishes it may add the backbutton scene and plays LoadingOut. It then
 * records the new scene and destroys itself. nextScene must be set before the screen starts.
 */
using UnityEngine;

public class LoadingScreenBehaviour : MonoBehaviour
{
	private enum State { IN, LOADING, LOADING_END_ANIMATION, OUT, CLEARING, DONE }
	private State state;
	
	private static LoadingScreenBehaviour instance;

    public static string currentScene = "main";

	public static string nextScene;

    public static bool isInstanceNull(){
        bool isNull = true;
        if(instance != null){
            isNull = false;
        }
        return isNull;
    }
	
	
	public AudioClip closeLoadingClip;
	public AudioClip loadingClip;
	
	void Start()
	{
		// Only the first loading screen survives; later copies destroy themselves and do nothing
		// more, so one curtain runs across scene changes.
		if(instance == null)
		{
			instance = this;
			state = State.IN;
			DontDestroyOnLoad(this.gameObject);
			
			audio.PlayOneShot(loadingClip);
			animation.Play("LoadingIn");
		}
		else
		{
			Destroy(this.gameObject);
			state = State.DONE;
			return;
		}

        // currentScene still holds the scene being left, because it is updated only at the end.
        // Leaving a scene whose name contains "minigame", in any case, counts as a completion
        // unless the game was cancelled.
        if(!MinigameStatistics.GetInstance().IsGameCancelled() && currentScene.ToLower().IndexOf("minigame") > -1 )
        {
            MinigameStatistics.GetInstance().OnMinigameCompleted();
        }
	}
	
	void Update()
	{
		switch(state)
		{
		case State.IN:
			actionStateIn();
			break;
        case State.CLEARING:
            actionStateClearing();
            break;
        case State.LOADING_END_ANIMATION:
            actionStateLoadingEnd();
            break;
		case State.LOADING:
			actionStateLoading();
			break;
		case State.OUT:
			actionStateOut();
			break;
		}
	}

	private void actionStateIn()
	{
		if(!animation.isPlaying)
		{
			state = State.CLEARING;
            // Passing through the empty scene first unloads the old scene before nextScene loads.
            Application.LoadLevel("empty");
		}
	}

    private void actionStateClearing(){
        if(!Application.isLoadingLevel){
            state = State.LOADING;
            Application.LoadLevel(nextScene);

        }
    }

    private void actionStateLoadingEnd(){
        if(!Application.isLoadingLevel){
            state = State.LOADING;
            if(nextScene != "main" && nextScene != "forParent" && nextScene != "parents"){
                Application.LoadLevelAdditive("backbutton");
            }
        }
    }

	private void actionStateLoading()
	{
		if(!Application.isLoadingLevel)
		{
			state = State.OUT;


            // The back button scene is added on top of every scene except main, forParent, parents
            // and Crosspromotion.
            if(nextScene != "main" && nextScene != "forParent" && nextScene != "parents" && nextScene != "Crosspromotion")
            {
                Application.LoadLevelAdditive("backbutton");
            }
			audio.PlayOneShot(closeLoadingClip);

			animation.Play("LoadingOut");
		}
	}
	
	private void actionStateOut()
	{
		if(!animation.isPlaying)
		{
			state = State.DONE;
			// Statistics start for the new scene only once the curtain has fully opened.
			MinigameStatistics.GetInstance().TryBeginStatistics (nextScene);

            currentScene = nextScene;

			Destroy(this.gameObject);
		}
	}
	
	void OnDestroy()
	{
		// Only the owning instance clears the static field, so a duplicate that destroys itself in
		// Start does not reset it.
		if(instance == this)
		{
			instance = null;
		}
	}

	private void addLoadInSound(){
		SoundBehavior soundScript = (SoundBehavior) GameObject.FindObjectOfType(typeof(SoundBehavior));
		if(!soundScript.isAudioPlaying()){
            Debug.Log("Load Sound");
			soundScript.playClipByType(SoundBehavior.SoundEnum.S078LOADINGCURTAINSOUND);
		}
	}
}
