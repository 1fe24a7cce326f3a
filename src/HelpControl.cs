/*
 * Runs a paged help screen. The next and previous buttons move currentPage by one, swap that
 * page's dot between dark and light sprites, and tween pagesParent left so page n sits at x =
 * -pageInterval * n. Update then shows or hides the two buttons from currentPage every frame.
 * Escape or the back button returns to the start screen.
 */
using UnityEngine;
public class HelpControl : MonoBehaviour {

	public tk2dUIItem b_Goback;
	public tk2dUIItem b_prePage;
	public tk2dUIItem b_nextPage;

	public tk2dSprite[]	titles;
	public tk2dSprite[]	dots ;

	public GameObject[] helpPages;
	public GameObject	pagesParent;

	public float 		pageInterval = 3.5f;
	
	private bool		isTouch;
	
	private int			currentPage;
	
	private float		deltaTime;

	private Vector3		begin;
	
	private Vector3		tempPos;
	
	
	public static bool scaleFlag=false;

	void OnEnable ()
	{
		// Handlers are attached here and removed in OnDisable, so enabling the object again does
		// not stack a second subscription.
		b_Goback.OnClick += GameData.LoadStartSurface;

		b_prePage.OnClick += PrePage;
		b_nextPage.OnClick += NextPage;

	}
	
	void OnDisable ()
	{
		b_Goback.OnClick -= GameData.LoadStartSurface;

		b_prePage.OnClick -= PrePage;
		b_nextPage.OnClick -= NextPage;
	}
		
	void Start () 
	{
		// Background music follows the saved on/off and volume settings in GameData.
		Camera.main.audio.mute = !GameData.isOnBgm;
		Camera.main.audio.volume = GameData.bgmValue;

		titles[1].renderer.enabled = false;
	}
	
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			GameData.LoadStartSurface();
		}
		
		// Runs every frame; page 0 hides the back button and shows next, the last page hides next,
		// any other page shows both.
		if(currentPage==0)
		{
			b_prePage.gameObject.SetActive(false);
			b_nextPage.gameObject.SetActive(true);
		}
		else if(currentPage==helpPages.Length-1)
		{
			b_nextPage.gameObject.SetActive(false);
			b_prePage.gameObject.SetActive(true);
		}
		else
		{
			b_nextPage.gameObject.SetActive(true);
			b_prePage.gameObject.SetActive(true);
		}
	}


	void NextPage()
	{	

		// The guard keeps currentPage within helpPages; dots must have at least as many entries.
		// Example: with pageInterval 3.5, moving from page 1 to page 2 tweens the parent to x = -7
		// over 0.2 seconds.
		if(currentPage<helpPages.Length-1)
		{
			dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("DarkDot");
			currentPage++;
			dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("LightDot");
			iTween.MoveTo(pagesParent, new Vector3(-pageInterval*(currentPage),0,0), 0.2f);
		}
	}

	void PrePage()
	{	

		if(currentPage>0)
		{
			dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("DarkDot");
			currentPage--;
			dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("LightDot");
			iTween.MoveTo(pagesParent, new Vector3(-pageInterval*(currentPage),0,0), 0.2f);
		}
	}
		
	int GetCurrentPage()
	{
		// Picks the page whose world x is nearest zero. On a tie, the lower index wins, because
		// only a strictly smaller distance replaces min.
		float 	min = Mathf.Abs(helpPages[0].transform.position.x);
		int		index = 0;
		for(int i=1; i<helpPages.Length; i++)
		{
			if(min>Mathf.Abs(helpPages[i].transform.position.x))
			{
			   index=i;
			   min = Mathf.Abs(helpPages[i].transform.position.x);
			}
		}
		return index;
	}

	
	void OnGUI ()
	{
	}
}
