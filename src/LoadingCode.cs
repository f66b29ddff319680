using UnityEngine;

public class LoadingCode : MonoBehaviour 
{

	public GUITexture Propgressbar;
	public GUITexture loadBg;
	public GUIText LoadingPer;
	public GUIText DescriptionText;
	float i=1;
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
		
		// One increment is queued every frame, so after the first second i rises about once per
		// frame.
		Invoke("incrmentMethod",(1));
		
		
		if(i>5)
		{
			// The width grows with i. At 1280 px wide and i = 50, it is 1280 × 382/1280 × 0.5 =
			// 191 px.
			Propgressbar.pixelInset  = new Rect(0f,0f, Screen.width * ((textureWidth - 18) / buildTexPageWidth) * (i/100), Screen.height * ((textureHieght - 25)/ buildTexPageheight));
		}
		
		loadBg.pixelInset  = new Rect(0f,0f, Screen.width  * (textureWidth / buildTexPageWidth), Screen.height  * (textureHieght / buildTexPageheight));
		print (i);
		LoadingPer.text = i.ToString()+"%";
		
		LoadingPer.fontSize=Screen.width/35;
		DescriptionText.fontSize=Screen.width/25;
	}
	
	void incrmentMethod()
	{
		if(i<100)
		{
			i++;
		}
		
		if(i==100)
		{
			Application.LoadLevel (LevelToGo);
		}
	}
}
