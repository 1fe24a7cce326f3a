/*
 * Loads a house-ad banner and opens its link on click. Start launches loadbanner, which fetches an
 * ad description, downloads the image it names and puts it on a UITexture added to this object.
 * Until loadedinfo is set, clicks do nothing; after that, makeclick asks for the banner's link and
 * opens it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



[AddComponentMenu ("NGUI/Interaction/Button")]
public class houseadnew : MonoBehaviour {
	
	private string bannerid="YOUR_BANNER_ID";
	
	public int bwidth = 200;
    public int bheight = 166;
	public int timer = 0;
    public float bxp=0.75f;
	public float byp=0.4f;
	public bool destroyads = false;
	
	private Texture2D bannerimg;
	private string bannerurl;
	private bool loadedinfo=false;
	private float ratioscale ;
	private float newObjectWidth;
	private float newObjectHeight;
	
	public static UIButton current;
	
	
	public List<EventDelegate> onClick = new List<EventDelegate>();

	// Use this for initialization
	void Start () {
		// Renames the fourth ancestor, so this object must sit at least four levels deep in the
		// hierarchy.
		transform.parent.parent.parent.parent.name="housead";
		StartCoroutine(loadbanner());
	}
	
	
	void OnClick(){
		if (!loadedinfo) return;
		print ("click");
		StartCoroutine(makeclick());
	}
	
	IEnumerator loadbanner(){
		
		print (" loadhttp://ads.example/md.request.php?s="+bannerid+"&o=YOUR_DEVICE_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
		WWW www = new WWW("http://ads.example/md.request.php?s="+bannerid+"&o=YOUR_DEVICE_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
		
		yield return www;

		
		// The reply is split on the "-vg-" marker: element 1 is the click address base and element
		// 2 the image address; fewer than three parts ends loading and leaves clicks ignored.
		string[] arr = www.text.Split(new string[] { "-vg-" }, System.StringSplitOptions.None);
		if (arr.Length < 3) yield break;
		
		bannerurl=arr[1];
		www = new WWW(arr[2]);
		
		// The texture is created at 300 x 250 before the image download finishes, and
		// LoadImageIntoTexture fills it afterwards.
		bannerimg=new Texture2D(300, 250, TextureFormat.RGB24, false);
		
		yield return www; 
		
		www.LoadImageIntoTexture(bannerimg);
		
			
			print ("start "+Screen.width);
			newObjectWidth = bwidth;
			newObjectHeight = bheight;
			
			
			

			loadedinfo=true; 
			
		
		print ("loadbanner");
		
		this.gameObject.AddComponent(typeof(UITexture));
		
		// tempmat must be assigned in the inspector; its main texture is replaced by the banner.
		tempmat.mainTexture=bannerimg;
			
		this.gameObject.GetComponent<UITexture>().material=tempmat;
					this.gameObject.GetComponent<UITexture>().shader=null;
					
		
	}
	
	public Material tempmat;
	
	IEnumerator makeclick(){
		
		// The text the server returns for this request is used as the address to open.
		WWW www= new WWW(bannerurl+"&givelink=1");
		
		yield return www; 
		
		Application.OpenURL(www.text);
		
	}
	
	void OnDestroy(){
		print ("bye ads");
	}
}
