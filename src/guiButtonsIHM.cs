/*
 * Runs a timed bubble-tapping game in the immediate-mode GUI and rotates a downloaded banner.
 * Awake fills a fixed-size bubble array. Update moves the bubbles, advances the clock and swaps
 * each popped or off-screen bubble for a fresh one. OnGUI draws the start button, the bubbles as
 * buttons, the score and clock, and the pause and restart menus, all laid out on a 960x640
 * reference grid scaled to the screen. Start fetches the banner, and showPub and hidePub then
 * alternate by Invoke, reloading it each cycle.
 */
using UnityEngine;
using System.Collections;

public class guiButtonsIHM : MonoBehaviour
{

	/// <summary>
	/// Reference layout size; every hard-coded Rect and bubble coordinate below is in this space.
	/// </summary>
	public Vector2 screenDimensions = new Vector2(960,640);
	public GUIStyle btnStyle;
	public GUIStyle scoreGuiStyleSmall;
    public GUIStyle timerGuiStyleSmall;
    public GUIStyle btnPauseStyle;

	public GUIStyle scoreGuiStyle;
	public GUIStyle timerGuiStyle;

	public GUIStyle scoreGuiStyleBig;
	public GUIStyle timerGuiStyleBig;

	public GUIStyle scoreGuiStyleGiga;
	public GUIStyle timerGuiStyleGiga;

	public GUIStyle RestartButton;
	public GUIStyle ResumeButton;
	
	public GUIStyle confirmButton;
	public GUIStyle cancelButton;

	private bool displayGoButton = true;

	public Texture2D topTexture;
	public Texture2D backgroundTextureInGame;
	public Texture2D backgroundTexture;
	public Texture2D backgroundPauseMenuTexture;
	public AudioClip bubbleSound;

	/// <summary>
	/// Indexed by Bubble.size, which createBubble draws from 0 to 3, so at least four textures are
	/// needed.
	/// </summary>
	public Texture2D[] bubblesList;

	public Texture2D bubbleExploded;

	private float timeSinceStart;

	private int playerScore;

	/// <summary>
	/// The bubble array keeps this length for the whole game, because removals are always refilled.
	/// </summary>
	public int startBubbleNumber;

	//ad section
	private string url;
	private Texture2D pubTexture;
	private string pubUrl;
	private bool displayPub;
	private string statusMessage = string.Empty;
	private GUIStyle bannerStyle = new GUIStyle();
	/// <summary>
	/// Seconds the banner stays shown; pubOffTime is the hidden gap before it is shown again.
	/// </summary>
	private float pubLifeTime = 60f;
	private float pubOffTime = 5f;

	private float minutesDisplay;
	private bool canStart;
    private bool gamePaused;
    private bool drawConfirmButton;

	/// <summary>
	/// Tens-of-seconds digit of the clock, kept apart from timeSinceStart, which holds only 0 to 10
	/// seconds.
	/// </summary>
	private int dizaineSeconds;

	private bool isSharing;


	[System.Serializable]
	public class Bubble
	{
		public int size;
		public Vector2 position;
		public Vector2 speed;
		public float touchTime;
	}

    /**
     * Transform a rect in a size proportional to the screen size.
     * This rect is based on a size of 960*640
     */
    public Rect getAdaptatedPosition(Rect position)
    {
        // Scales each edge by the screen-to-reference ratio, e.g. Rect(480,320,96,64) on a
        // 1920x1080 screen gives (960,540,192,108).
        return new Rect(position.xMin / screenDimensions.x  * Screen.width,
			position.yMin  / screenDimensions.y  * Screen.height,
			position.width / screenDimensions.x  * Screen.width,
			position.height  / screenDimensions.y  * Screen.height);
    }
	
	/// <summary>
	/// Bubble has no Equals override, so this compares references. The kept items shift down in
	/// order, and the last slot always gets a new bubble, so the length never changes.
	/// </summary>
	Bubble[] updateBubbles(Bubble[] currentItems, Bubble itemToRemove)
	{
		Bubble[] newItems = new Bubble[currentItems.Length];
		int newIndex = 0;

		foreach(Bubble item in currentItems)
		{
			if(!item.Equals(itemToRemove))
			{
				newItems[newIndex] = item;
				newIndex++;
			}
		}
		newItems[currentItems.Length -1] = createBubble();
		
		return newItems;
	}

	Bubble[] createBubbles(int nbBubbles){
		Bubble[] bubbles = new Bubble[nbBubbles];
		for (int i=0;i<nbBubbles;i++){
			// Uses the shared bubble field as a scratch variable, which createBubble also
			// overwrites.
			bubble = createBubble();
			print("create i / "+i);
			bubbles[i] = bubble;
		}
		return bubbles;

	}
	
	private Bubble createBubble()
	{
		bubble = new Bubble();
		// The integer overload excludes the maximum, so size is 0 to 3.
		bubble.size = UnityEngine.Random.Range (0,4);

		float randomSpeedX;

		float randomPositionX = UnityEngine.Random.Range(-80.0f, 960.0f);
		float randomSpeedY = UnityEngine.Random.Range(150.0f,350.0f);

		float randomPositionY;

		// Bubbles spawned near the left or right edge get a random height and keep the 150 to 350
		// downward speed.
		if (randomPositionX < 20.0f || randomPositionX > 930.0f)
		{
			randomPositionY = UnityEngine.Random.Range(-80.0f, 640.0f);
		}
		else
		{
			// The integer overload gives 0 to 9. Below 5 the bubble starts at the bottom edge
			// moving up; otherwise it starts just above the top, one pixel past its texture
			// height, moving down.
			randomPositionY = UnityEngine.Random.Range(0, 10);
			randomSpeedY = UnityEngine.Random.Range(80.0f,180.0f);

			if (randomPositionY < 5.0f)
			{
				randomPositionY= 640.0f;
				randomSpeedY = UnityEngine.Random.Range(-180.0f,-80.0f);
			}
			else
			{
				randomPositionY = 0.0f - bubblesList[bubble.size].height -1.0f;
			}
		} 

		randomSpeedX = UnityEngine.Random.Range(80.0f,180.0f);
		if (randomPositionX < 450.0f)
		{
			randomSpeedX = UnityEngine.Random.Range(80.0f, 180.0f);
		}
		else if (randomPositionX > 451.0f)
		{
			randomSpeedX = UnityEngine.Random.Range(-180.0f, -80.0f);
		}

		bubble.position = new Vector2(randomPositionX, randomPositionY);
		bubble.speed = new Vector2(randomSpeedX, randomSpeedY);

		bubble.touchTime = 0;
		
		return bubble;
	}
	

	/// <summary>
	/// Scratch reference reused by createBubble and createBubbles, not a live game object.
	/// </summary>
	private Bubble bubble;
	private Bubble bubble2;
	Bubble[] bubbles;
	
	void Awake()
	{
		bubbles = createBubbles(startBubbleNumber);
		print (screenDimensions.x);
	}
	
	// Use this for initialization
	void Start ()
	{
		// Width sent is two-thirds of the reference width, so 640 for 960.
		url = "http://banner.example/GMS/Common/banner.php?platform=android&source=bubbleblop&width="+ ((screenDimensions.x * 2)/3) +"&language=en";
		StartCoroutine(loadPub());
		showPub();
	}

	// Update is called once per frame
	void Update ()
	{
		// timeScale is forced to 0 each frame while paused; OnGUI restores it on resume.
		if (gamePaused)
			Time.timeScale = 0f;

		if (canStart)
		{
			// The timer shows minutes, a tens-of-seconds digit and the whole seconds in timeSinceStart;
			// timeSinceStart drops by ten once it reaches 10 while dizaineSeconds goes up, and six tens
			// make a minute.
			timeSinceStart+=Time.deltaTime;

			// E.g. 9.95 + 0.1 gives 10.05, which becomes 0.05 with one more tens digit. After six
			// tens the minute counter goes up.
			if (timeSinceStart >= 10)
			{
				timeSinceStart -= 10;
				dizaineSeconds++;
			}

			if (dizaineSeconds >=6)
			{
				minutesDisplay++;
				dizaineSeconds = 0;
			}

			for (int i = 0; i < bubbles.Length; i++)
			{
				if (!gamePaused){
					bubbles[i].position += bubbles[i].speed * Time.deltaTime;
				}
				// A bubble is removed once 0.1 s have passed since it was tapped, so the exploded
				// sprite shows briefly, or once it has left the area beyond the edges padded by
				// its texture size.
				if(bubbles[i].touchTime > 0.0f && Time.time > bubbles[i].touchTime + 0.1f || bubbles[i].position.x > 980+bubblesList[bubbles[i].size].width 
				   || bubbles[i].position.x < 0-bubblesList[bubbles[i].size].height ||bubbles[i].position.y < 0-bubblesList[bubbles[i].size].width 
				   ||bubbles[i].position.y> 640+bubblesList[bubbles[i].size].height)
				{
					Debug.Log(bubbles[i]+"destroyed");
					// Replaces the array in place while looping; the new bubble lands in the last
					// slot.
					bubbles = updateBubbles(bubbles, bubbles[i]);
				}
			}

		}

	}

	void OnGUI () 
	{
		#region pub

		// The banner button is drawn even before a texture loads; displayPub only gates opening
		// pubUrl.
		if (GUI.Button(getAdaptatedPosition(new Rect(0, 570, 600, 100)), string.Empty, bannerStyle) && displayPub)
		{
			Application.OpenURL(pubUrl);
		}

		#endregion

		GUI.DrawTexture(getAdaptatedPosition(new Rect(0, 0, 960, 640)), backgroundTexture);
        // The start button shows once; tapping it unlocks both the Update logic and the in-game
        // drawing.
        if (displayGoButton && GUI.Button(getAdaptatedPosition(new Rect(600,400, 339, 220)), string.Empty, btnStyle))
		{
			displayGoButton = false;
			canStart = true;
			Time.timeScale = 1f;

		}
		if (canStart)
		{
			GUI.DrawTexture(getAdaptatedPosition(new Rect(0, 0, 960, 640)), backgroundTextureInGame);
			if (GUI.Button(getAdaptatedPosition(new Rect(390, 0, 178, 95)), string.Empty, btnPauseStyle))
			{
                gamePaused = !gamePaused;
                drawConfirmButton = false;
				Time.timeScale = 0;

			}

			if (gamePaused)
			{
				// Disables the bubble buttons drawn after this point until GUI.enabled is reset
				// below.
				GUI.enabled = false;
                Time.timeScale = 0;
			}
            else
            {
                Time.timeScale = 1f;
            }
			for (int i = 0; i < bubbles.Length; i++)
			{

				if(bubbles[i].touchTime > 0.0f && (Time.timeScale > 0))
				{
					if (GUI.Button(getAdaptatedPosition(new Rect(bubbles[i].position.x, bubbles[i].position.y,  56, 56)), bubbleExploded, GUIStyle.none))
					{

					}
				}
				
				else 
				{
					// Tapped bubbles are skipped by this branch, so each bubble scores at most
					// once. The hit area is the texture scaled by 1.5.
					if (GUI.Button(getAdaptatedPosition(new Rect(bubbles[i].position.x, bubbles[i].position.y,  bubblesList[bubbles[i].size].width*1.5f, bubblesList[bubbles[i].size].height*1.5f)), bubblesList[bubbles[i].size], GUIStyle.none) 
                        && (Time.timeScale > 0) && !gamePaused)
					{
						audio.PlayOneShot(bubbleSound);
						bubbles[i].touchTime = Time.time;
						playerScore++;
						GUI.enabled = true;
					}
				}
			}

			
			GUI.enabled = true;
			GUI.DrawTexture(getAdaptatedPosition(new Rect(0, 0, 960, 96)), topTexture);

			// Chooses font styles by pixel width: above 480 and below 859 uses Big, from 860 up
			// uses Giga, and above 320 uses the normal styles.
			if (Screen.width > 480 && Screen.width < 859)
			{
				GUI.Label(getAdaptatedPosition(new Rect(250, 10, 150, 50)), playerScore.ToString(), scoreGuiStyleBig);
				// Builds the clock as minutes, tens digit, then whole seconds, e.g. 1, 2 and 7.4
				// give "1:27".
				GUI.Label(getAdaptatedPosition(new Rect(740, 10, 150, 50)), minutesDisplay + ":" + dizaineSeconds.ToString("f0") + ((int)timeSinceStart).ToString(), timerGuiStyleBig);
			}
			else if (Screen.width >= 860)
			{
				GUI.Label(getAdaptatedPosition(new Rect(250, 10, 150, 50)), playerScore.ToString(), scoreGuiStyleGiga);
				GUI.Label(getAdaptatedPosition(new Rect(740, 10, 150, 50)), minutesDisplay + ":" + dizaineSeconds.ToString("f0") + ((int)timeSinceStart).ToString(), timerGuiStyleGiga);
			}
			else if (Screen.width > 320)
			{
				GUI.Label(getAdaptatedPosition(new Rect(250, 10, 150, 50)), playerScore.ToString(), scoreGuiStyle);
				GUI.Label(getAdaptatedPosition(new Rect(740, 10, 150, 50)), minutesDisplay + ":" + dizaineSeconds.ToString("f0") + ((int)timeSinceStart).ToString(), timerGuiStyle);
			}
			else
			{
				GUI.Label(getAdaptatedPosition(new Rect(250, 10, 150, 50)), playerScore.ToString(), scoreGuiStyleSmall);
				GUI.Label(getAdaptatedPosition(new Rect(740, 10, 150, 50)), minutesDisplay + ":" + dizaineSeconds.ToString("f0") + ((int)timeSinceStart).ToString(), timerGuiStyleSmall);
			}

            if (GUI.Button(getAdaptatedPosition(new Rect(390, 0, 178, 95)), string.Empty, btnPauseStyle))
            {
                
            }
			



            if (gamePaused)
            {
				GUI.DrawTexture(getAdaptatedPosition(new Rect(280, 150, backgroundPauseMenuTexture.width, backgroundPauseMenuTexture.height)), backgroundPauseMenuTexture);
                if (GUI.Button(getAdaptatedPosition(new Rect(350, 202, 272, 88)), string.Empty, ResumeButton))
                {
                    gamePaused = !gamePaused;
                    Time.timeScale = 1;
                }
                if (GUI.Button(getAdaptatedPosition(new Rect(350, 300, 272, 88)), string.Empty, RestartButton))
                {
                    // Restart only reveals the confirm and cancel pair; it resets nothing yet.
                    drawConfirmButton = !drawConfirmButton;
                }
                if (drawConfirmButton)
                {
                    if (GUI.Button(getAdaptatedPosition(new Rect(350, 400, 79, 77)), string.Empty, confirmButton))
					{
						// Confirming clears the clock and score, rebuilds the bubbles and
						// unpauses.
						timeSinceStart=0;
						dizaineSeconds=0;
						playerScore = 0;
                        bubbles = createBubbles(startBubbleNumber);
                        gamePaused = !gamePaused;
                        drawConfirmButton = !drawConfirmButton;
                        minutesDisplay = 0;
                        Time.timeScale = 1;

                    }
                    if (GUI.Button(getAdaptatedPosition(new Rect(535, 400, 79, 77)), string.Empty, cancelButton))
                    {
                        gamePaused = !gamePaused;
                        drawConfirmButton = !drawConfirmButton;
                        Time.timeScale = 1;
                    }
                }
            }
		}



		#region pub

		if (GUI.Button(getAdaptatedPosition(new Rect(0, 570, 600, 100)), string.Empty, bannerStyle) && displayPub)
		{
		}
		#endregion
	}

	private static bool isWebLink(string link)
	{
		System.Uri uri;
		// Accepts only absolute URIs with an http or https scheme.
		return System.Uri.TryCreate(link, System.UriKind.Absolute, out uri)
			&& (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps);
	}

	void showPub()
	{
		displayPub = true;
		// Together with hidePub this forms a loop: shown for pubLifeTime, then hidden for
		// pubOffTime while a fresh banner loads.
		Invoke("hidePub", pubLifeTime);
	}

	void hidePub()
	{
		displayPub = false;
		StartCoroutine(loadPub());
		Invoke("showPub", pubOffTime);
	}

	IEnumerator loadPub()
	{
		WWW www = new WWW(url);
		yield return www;
		// The response is expected as "link|imageUrl". Anything else leaves the previous link and
		// texture in place.
		var split = www.text.Split('|');


		if (split.Length == 2 && isWebLink(split[0]))
		{
			pubUrl = split[0];

			WWW www2 = new WWW(split[1]);
			yield return www2;
			pubTexture = www2.texture;
			// Assigning the texture as the style background is what makes the empty-label banner
			// button visible.
			bannerStyle.normal.background = pubTexture;
		}
		
	}
}
