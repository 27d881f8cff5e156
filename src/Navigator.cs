/*
 * Draws a square minimap with Unity's immediate-mode GUI, centred on this object's position. Each
 * frame, Update sets the map's top-left corner from the alignment and the offset. OnGUI then draws
 * the background, a marker for each tagged object in range, and a compass icon at the centre.
 * ConvertToNavPosition uses the corner stored by Update, so positions lag one Update behind any
 * alignment change. EnemyTag and Navtexture are paired by index.
 */
using UnityEngine;

[System.Serializable]
public class Navigator : MonoBehaviour 
	{
	    	Vector2 inposition;
	    	public float Size=400;			//範	 
	    	public float Distance=100;		//目標物偵	距 
	    	public Texture2D[] Navtexture;	//目標物圖釘設定 
		public string[] EnemyTag;					//圖釘標籤名稱
		public Texture2D NavCompass;		//地圖主角圖釘底圖 
		public Texture2D NavBG;				//地圖外觀 
		public Vector2 PositionOffset= new Vector2(0,0);			//位置偏移 
	    	public float Scale=1;			//縮放 
	    	public Alignment PositionAlignment=Alignment.None;		//對齊模式 
	    	public bool MapRotation;			//底圖指北開關 
	    	public int Swidth=1280;			//螢幕適配用解析寬度 
	    	public int Sheight=800;			//螢幕適配用解析高度 
	    	void Start () 
	    		{
	    	
	    		}

	    	void Update ()
	    		{
			// A zero or negative Scale is reset to 1 because ConvertToNavPosition and DrawNav
			// divide by it.
			if(Scale<=0)
				Scale=1;
		switch (PositionAlignment)					// 對準位置設定值
			{ 

	      case Alignment.None:
	      	inposition=PositionOffset;
	        break;
	      case Alignment.LeftTop:
	      	inposition=Vector2.zero+PositionOffset;			
	        break;
	      case Alignment.RightTop:
	      	// Subtracting Size puts the map's right edge on the screen edge; with a width of 1280
	      	// and Size 400, x is 880 before the offset.
	      	inposition=new Vector2(Screen.width-Size,0)+PositionOffset;
	        break;
	      case Alignment.LeftBot:
	      	inposition=new Vector2(0,Screen.height-Size)+PositionOffset;
	        break;
	      case Alignment.RightBot:
	      	inposition=new Vector2(Screen.width-Size,Screen.height-Size)+PositionOffset;
	        break;
	    		}	    			
		}
//	    	資料來源設定
	    	public Vector2 ConvertToNavPosition(Vector3 pos)
	    		{
	    		 Vector2 position=new Vector2();
	    		 // The world X offset from this object is divided by Scale and shifted by half the
	    		 // map; with Size 400 and Scale 1, an object 50 units east lands at inposition.x +
	    		 // 250.
	    		 position.x=inposition.x+((pos.x-transform.position.x+Size*Scale/2)/Scale);
	            	 // World Z is negated because GUI y grows downward, so objects further along
	            	 // +Z appear higher on the map.
	            	 position.y=inposition.y+((-(pos.z-transform.position.z)+Size*Scale/2)/Scale);
	    		 return position;
	    		}
//	    	矩陣設置
		public void DrawNav(GameObject[] enemylists,Texture2D navtexture)
	    			{
				// Only objects within Distance*Scale world units get a marker; the rest are
				// skipped.
				for (int i=0;i<enemylists.Length;i++)
				if (Vector3.Distance(transform.position, enemylists[i].transform.position) <= Distance*Scale)
				    {
				    	Vector2 position=ConvertToNavPosition(enemylists[i].transform.position);
					// Markers shrink by Scale when it is above 1 but never grow past the texture's
					// own size.
					float tscale=Scale;
					if(tscale <1)
						tscale=1;
					// The rectangle is centred on the converted position.
					GUI.DrawTexture(new Rect(position.x-navtexture.width/tscale/2,position.y-navtexture.height/tscale/2,navtexture.width/tscale,navtexture.height/tscale), navtexture);
				}
	    			}

	    	public static void AutoResize(int screenWidth, int screenHeight)
	    		{
			// With a 1280-wide layout on a 1920-wide screen, the horizontal factor is 1.5.
			Vector2 ratio = new Vector2(Screen.width/ (float)screenWidth,Screen.height/ (float)screenHeight);
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(ratio.x,ratio.y,1f));
	    		}

	    	void OnGUI ()
	    		{
			// Nothing is drawn while time is stopped.
			if(Time.timeScale==0)
				return;
//	    	第一種將單位轉向矩陣設置於GUI圖繪之前
	    		if (MapRotation)
	    			{
				// With MapRotation, the GUI matrix is rotated by negative yaw around the map
				// centre before the background and markers are drawn, so the map turns with the
				// object.
				GUIUtility.RotateAroundPivot(-transform.eulerAngles.y,inposition+new Vector2(Size/2,Size/2));
				}
			GUI.DrawTexture(new Rect(inposition.x,inposition.y,Size,Size), NavBG);
				for (int i=0;i<EnemyTag.Length;i++)
				DrawNav(GameObject.FindGameObjectsWithTag(EnemyTag[i]),Navtexture[i]);
//	    	第二種將單位轉向矩陣設置於GUI圖繪之後
	    		if (MapRotation==false)
	    			{
				// Without MapRotation, only the compass icon drawn after this is rotated by the
				// yaw.
				GUIUtility.RotateAroundPivot(transform.eulerAngles.y,inposition+new Vector2(Size/2,Size/2));
				}			
			GUI.DrawTexture(new Rect(inposition.x+Size/2-NavCompass.width/2,inposition.y+Size/2-NavCompass.height/2,NavCompass.width,NavCompass.height), NavCompass);
		
	    		}
	}
