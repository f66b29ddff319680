using UnityEngine;

public class LoadingCode : MonoBehaviour 
{

	public GUITexture Propgressbar;
	public GUITexture loadBg;
	public GUIText LoadingPer;
	public GUIText DescriptionText;
	float percent=1;
	private float textureWidth;
	private float textureHieght;
	
	private int buildTexPageWidth=1280;
	private int buildTexPageheight=800;
		
	public static string LevelToGo;
	
	void Start () 
	{
		textureWidth = 400;
		textureHieght = 80;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		// One increment is queued every frame, so after the first second percent rises about once
		// per frame.
		Invoke("incrmentMethod",(1));
		
		
		if(percent>5)
		{
			// The width grows with percent. At 1280 px wide and percent = 50, it is
			// 1280 × 382/1280 × 0.5 = 191 px.
			Propgressbar.pixelInset  = new Rect(0f,0f, Screen.width * ((textureWidth - 18) / buildTexPageWidth) * (percent/100), Screen.height * ((textureHieght - 25)/ buildTexPageheight));
		}
		
		loadBg.pixelInset  = new Rect(0f,0f, Screen.width  * (textureWidth / buildTexPageWidth), Screen.height  * (textureHieght / buildTexPageheight));
		print (percent);
		LoadingPer.text = percent.ToString()+"%";
		
		LoadingPer.fontSize=Screen.width/35;
		DescriptionText.fontSize=Screen.width/25;
	}
	
	void incrmentMethod()
	{
		if(percent<100)
		{
			percent++;
		}
		
		if(percent==100)
		{
			Application.LoadLevel (LevelToGo);
		}
	}
}
