using UnityEngine;
using System;
using System.Collections;
using System.Text;

/* The photobooth has 2 screens. The 1st screen is the "pick aladeen" screen
 * where the user can pick 1 of several aladeen pics which will be used as
 * the backgroud on the final screen.
 * The 2nd screen is the screen where the user can chose his own image to
 * hold in front of the aladeen and then it will be merged and you can send it
 * via email, save to camera roll, etc
*/
public partial class PhotoBooth : MonoBehaviour
{
	// the 2 screens
	public GameObject m_PickAladeenScreen;
	public GameObject m_ShareImageScreen;
	public MeshRenderer m_ShareScreenBackground;
	public UIButton m_BackButton;

	// the plane with the image that can be moved, rotated and scaled
	public GameObject m_PhotoPlane;

	public UIScrollList m_AladeenPicsScrollList;
	public UIListItem[] m_AladeenPicListItems;
	public GameObject m_AladeedPicListItemSrc;

	public AudioSource m_PhotoBoothSoundSource;
	public AudioClip[] m_PhotoBoothClips;
	public AudioSource m_BackSound;
	public AudioSource m_ClickSound;

	public GameObject m_ShareButtons;

	// buttons designed for 960x640 that should actually have constant screen size
	public GameObject[] m_ButtonsToNotScale;

	private string pickedImagePath;
	private string combinedImagePath;

	/// <summary>
	/// The first NUM_FREE_PICS entries of m_AladeenPicListItems are always listed and the rest only
	/// with the photo pack, so this must not exceed that array's length.
	/// </summary>
	private int NUM_FREE_PICS = 10;

	private int m_CurAladeenPic;
	private MCP m_MCP;

	private Vector2 PreSaveImageSize = new Vector2(0,0);
	private Vector2 PostSaveImageSize = new Vector2(0,0);
	/// <summary>
	/// Width divided by height of the chosen photo. It is set in ProcessTexture, or from the plane
	/// off Android, and used by pinch scaling.
	/// </summary>
	private float m_PolyAspectRatio;
	private enum ePBScreens
	{
		PICK_ALADEEN,
		SHARE_IMAGE,
		NUM_PB_SCREENS
	}

	/// <summary>
	/// Indexed by m_CurAladeenPic, which is the list item's Data, which is its index in
	/// m_AladeenPicListItems. Both arrays must stay in the same order. Each name is loaded from
	/// Resources under PhotoBoothAtlases.
	/// </summary>
	private string[] m_AtlasNames = { "photobooth-bullarena", "photobooth-coliseum", "photobooth-mexico", "photobooth-rioREV",
		"PhotoboothRunning01-i4", "PhotoboothSwimming01-i4", "PhotoboothBoxing01-i4", "PhotoboothFencing01-i4",
		"PhotoboothPalace01-i4", "PhotoboothStallion01-i4", 
		"Photobooth-Buy01", "Photobooth-Buy02", "Photobooth-Buy03",
		"Photobooth-Buy04", "Photobooth-Buy05" };

	// Use this for initialization
	private void Start ()
	{
		Localization.SetupCurrentLanguage();
		GameObject mcpObj = GameObject.Find("_MCP");
		if (mcpObj == null)
		{
			Debug.LogError("ERROR: can't find _MCP object");
		}
		else
		{
			m_MCP = mcpObj.GetComponent<MCP>();
		}

		if (m_MCP == null)
		{
			Debug.LogError("ERROR null m_MCP");
		}
		else
		{
			m_MCP.HideBezel();
			if( m_ClickSound == null || m_BackSound == null )
			{
				Debug.LogError("ERROR: null button sounds");
			}
			else
			{
				// When everything is muted, both button sounds get volume 0 rather than the SFX
				// volume.
				float sfxVolume = (m_MCP.GetMuteAll() == false ? m_MCP.GetSFXVolume() : 0f);
				m_ClickSound.volume = sfxVolume;
				m_BackSound.volume = sfxVolume;
			}
		}

		// Free pictures are always added. Data holds the array index that GoToShareScreen later
		// uses to look up the atlas name.
		for( int i=0; i < NUM_FREE_PICS; ++i )
		{
			m_AladeenPicsScrollList.AddItem( m_AladeenPicListItems[i] );
			m_AladeenPicListItems[i].Data = (object)i;
		}

		// Maybe add items to the list of InfoPakPhotos
		bool hasPhotoPack = true;
		// With no m_MCP, hasPhotoPack stays true, so every picture is listed.
		if( m_MCP != null )
		{
			hasPhotoPack = m_MCP.IsInAppPurchased( MCP.eInAppPurchases.PHOTO_PACK );
		}

		if( hasPhotoPack )
		{
			for( int j=NUM_FREE_PICS; j < m_AladeenPicListItems.Length; ++j )
			{
				m_AladeenPicsScrollList.AddItem( m_AladeenPicListItems[j] );
				m_AladeenPicListItems[j].Data = (object)j;	// j here is the array index for the photos. the data is the used
												// to lookup the photo asset
			}
		}

		if( m_PickAladeenScreen != null )
		{
			m_PickAladeenScreen.SetActiveRecursively(true);
		}
		else
		{
			Debug.LogError(" ERROR: null m_PickAladeen screen");
		}

		if( m_ShareImageScreen != null )
		{
			m_ShareImageScreen.SetActiveRecursively(false);
		}
		else
		{
			Debug.LogError(" ERROR: null m_ShareImageScreen screen");
		}

		// Listen to an event when the image chooser is cancelled
		EtceteraAndroidManager.albumChooserCancelledEvent += albumChooserCancelledEventCallback;

		// Listen to an event when the image is chosen
		EtceteraAndroidManager.albumChooserSucceededEvent += albumChooserSucceededEventCallback;

		// event for when the camera chooser is cancelled
		EtceteraAndroidManager.photoChooserCancelledEvent += photoChooserCancelledEventCallback;

		// event for when the camera chooser is successful
		EtceteraAndroidManager.photoChooserSucceededEvent += photoChooserSucceededEventCallback;

		// called when a button is selected on an alert
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEventCallback;

		// called when an alert is cancelled
		EtceteraAndroidManager.alertCancelledEvent += alertCancelledEventCallback;

		// think we need to switch to a representative number of pixels for the ipad 1 since no retina
		if( Application.platform == RuntimePlatform.IPhonePlayer &&
			SystemInfo.deviceModel == "iPad" )
		{
			this.gameObject.transform.localScale = new Vector3(0.89f, 1.0f, 1.0f);
			for( int i=0; i < m_ButtonsToNotScale.Length; ++i )
			{
				m_ButtonsToNotScale[i].gameObject.transform.localScale = new Vector3(1.06f, 1.0f, 1.0f);
			}
		}

		if( m_AladeedPicListItemSrc != null )
		{
			m_AladeedPicListItemSrc.SetActiveRecursively(false);
		}

		// Frees assets left over from the previous scene once the list is built.
		Resources.UnloadUnusedAssets();
	}

	private void Update()
	{
		MoveChosenImage();
	}

	private void mailComposerFinishedCallback( string result )
	{
		if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			if( m_BackButton != null )
			{
			((Component)m_BackButton).gameObject.SetActiveRecursively(true);
			}

			if( m_ShareButtons != null )
			{
				m_ShareButtons.SetActiveRecursively(true);
			}

			Localization.Localize();
		}
		
		Debug.Log("mailComposerFinished : " + result);
	}

	/// <summary>
	/// ReadPixels copies whatever is currently rendered. Every caller first yields
	/// WaitForEndOfFrame so the finished frame is read. The JPEG is encoded at quality 75.
	/// </summary>
	private byte[] GetScreenShotBytes()
	{
		Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);

		JPGEncoder encoder = new JPGEncoder( texture, 75);
		encoder.doEncoding();
		byte[] fileBytes = encoder.GetBytes();
		// The temporary full-screen texture is destroyed once encoded, so repeated shares don't
		// accumulate textures.
		UnityEngine.Object.Destroy(texture);
		return fileBytes;
	}

	//----- back button
	private void BackButton()
	{
		Application.LoadLevel("FrontEnd");
	}
	
	#region Touch Fucntions
	// this should be a simple movement only- do pinching/rotating in LateUpdate
	void MoveChosenImage()
	{
		// Counts only touches still in progress. Exactly one active touch drags the plane here;
		// pinch and twist are handled in LateUpdate.
		int count = 0;
		foreach (Touch item in Input.touches) {
			if (item.phase != TouchPhase.Canceled && item.phase != TouchPhase.Ended )
			  { count++; }  
		}
		if (count>0)
		{  
			switch (count)
			{
				case 1:
				{
					Touch oneFinger = Input.touches[0];
					if (oneFinger.phase == TouchPhase.Moved)
					{
						Vector2 touchDeltaPosition = oneFinger.deltaPosition;
						Vector3 curPos = m_PhotoPlane.transform.position;
						// A drag of 80 pixels moves the plane 10 world units.
						curPos.x = curPos.x + touchDeltaPosition.x / 8f;	// tweaked, don't go nuts with this stuff
						curPos.y = curPos.y + touchDeltaPosition.y / 8f;
						m_PhotoPlane.transform.position = curPos;
					}
					break;
				}
			}
		}
	}	// private void MoveChosenImage()


	private void LateUpdate()
	{
		float pinchDistanceDelta = 0f;
		Quaternion newLocalRot = m_PhotoPlane.transform.rotation;
		
		// Must run once per frame before the deltas below are read.
		DetectTouchMovement.Calculate();
		if( Mathf.Abs(DetectTouchMovement.pinchDistanceDelta) > 0.0f )
		{
			pinchDistanceDelta = DetectTouchMovement.pinchDistanceDelta;
			Vector3 newLocalScale = m_PhotoPlane.transform.localScale;
			// x grows by the aspect ratio times what z grows by, so a plane whose x is already
			// aspect times z keeps its proportions. With aspect 1.5 and a delta of 16: x +0.75, z
			// +0.5.
			newLocalScale.x += pinchDistanceDelta / 32f * m_PolyAspectRatio;
			newLocalScale.z += pinchDistanceDelta / 32f;
			m_PhotoPlane.transform.localScale = newLocalScale;
		}

		if( Mathf.Abs(DetectTouchMovement.turnAngleDelta) > 0.0f )
		{
			Vector3 deltaEulers = Vector3.zero;
			// The plane turns about its own y axis, opposite in sign to the reported turn angle.
			deltaEulers.y = -DetectTouchMovement.turnAngleDelta;
			newLocalRot = newLocalRot * Quaternion.Euler(deltaEulers);
			m_PhotoPlane.transform.rotation = newLocalRot;
		}
	}	// private void LateUpdate()
	#endregion

	// set the aladeen based on which button they clicked on in the pick aladeen screen
	private void GoToShareScreen()
	{
		SwitchScreen(m_PickAladeenScreen, m_ShareImageScreen, ePBScreens.SHARE_IMAGE);

		Localization.Localize();

		if(m_AtlasNames[m_CurAladeenPic] == null)
		{
			Debug.LogError("ERROR: null aladeen name");
		}

		// The atlas name is loaded as a Texture2D. A missing resource leaves a null texture, which
		// is logged below.
		string path = "PhotoBoothAtlases/" + m_AtlasNames[m_CurAladeenPic];
			
		m_ShareScreenBackground.material.mainTexture = Resources.Load(path, typeof (Texture2D)) as Texture2D;

		if( m_ShareScreenBackground.material.mainTexture == null )
		{
			Debug.LogError("ERROR: null texture loaded: " + path);
		}
	}

	private void AladeenPickCallback()
	{
		// Data was boxed as an int in Start, so this cast holds for every listed item.
		Debug.Log("AladeenPickCallback (callback from ListItems object) data: " + (int)m_AladeenPicsScrollList.SelectedItem.Data);
		m_CurAladeenPic = (int)m_AladeenPicsScrollList.SelectedItem.Data;

		if( Application.platform == RuntimePlatform.Android )
		{
			// These button labels must match the strings compared in
			// alertButtonClickedEventCallback.
			EtceteraAndroid.showAlert("Choose Photo", "", "Take New", "Choose Existing");
		}
		else
		{
			StartCoroutine(CaptureScreenAsPhoto());
		}
	}	// private void AladeenPickCallback()

	/// <summary>
	/// Off Android the current screen, read at the end of the frame, is used as the photo texture,
	/// and the share screen opens. The plane keeps its proportions, so a pinch scales it by them.
	/// </summary>
	private IEnumerator CaptureScreenAsPhoto()
	{
		yield return new WaitForEndOfFrame();

		Texture2D screenShot = new Texture2D( Screen.width, Screen.height, TextureFormat.RGB24, false);
		screenShot.ReadPixels( new Rect(0,0,Screen.width, Screen.height), 0, 0,false);	// false indicates no mipmap
		screenShot.Apply();

		m_PhotoPlane.renderer.material.mainTexture = screenShot;
		m_PolyAspectRatio = m_PhotoPlane.transform.localScale.x / m_PhotoPlane.transform.localScale.z;

		GoToShareScreen();
	}

	
	// called when we select a button in an alert view
	void alertButtonClickedEventCallback( string buttonText )
	{
		// Compared exactly against the labels passed to showAlert; any other label does nothing.
		if( buttonText.Equals("Choose Existing") )
		{
			EtceteraAndroid.promptForPictureFromAlbum(0, 0, "pickedFromAlbum");
		}
		else if( buttonText.Equals("Take New") )
		{
			EtceteraAndroid.promptToTakePhoto(0, 0, "newPhoto");
		}
		Debug.Log( "*******<Android> alertButtonClickedEvent: " + buttonText );
	}
	

	// called when an alert is cancelled
	void alertCancelledEventCallback()
	{
		Debug.Log( "*******<Android> TextalertCancelledEvent" );
	}
	

	/* stuff below added for Android */
	void albumChooserCancelledEventCallback()
	{
		Debug.Log( "*******<Android> albumChooserCancelledEventCallback" );
	}

	void photoChooserCancelledEventCallback()
	{
		Debug.Log( "*******<Android> photoChooserCancelledEventCallback" );
	}

	void photoChooserSucceededEventCallback( string imagePath )
	{
		Debug.Log( "*******<Android> photoChooserSucceededEventCallback: " + imagePath );
		DealWithChosenImage(imagePath);
	}

	void albumChooserSucceededEventCallback( string imagePath )
	{
		Debug.Log( "*******<Android> albumChooserSucceededEvent: " + imagePath );
		DealWithChosenImage(imagePath);
	}

	/// <summary>
	/// The bezel is shown before loading and hidden on both the failure and success paths.
	/// </summary>
	private void DealWithChosenImage(string imagePath)
	{
		pickedImagePath = imagePath;

		m_MCP.ShowBezelWithLabel(string.Empty);

		Texture2D image = EtceteraAndroidManager.textureFromFileAtPath(imagePath);

		if( image == null )
		{
			Debug.LogError("*******<Android>null texture in albumChooserSucceededEventCallback");
			m_MCP.HideBezel();
			EtceteraAndroid.showAlert("Error Loading Texture.", "Did you choose a photo first?", "OK" );
		}
		else
		{
			ProcessTexture(image, new Vector2(image.width, image.height));
		}
	}	// private void DealWithChosenImage(string imagePath)


	/// <summary>
	/// Only on Android, and only when the screen is wider than 640, the file is scaled so its width
	/// becomes 640. A 1280-wide capture gets 0.5.
	/// </summary>
	void ResizeImage(string path, Vector2 size)
	{
		float toScale = 1f;
		if (Screen.width > 640)
		{
			toScale = 640f/size.x;
		}
		if (Application.platform == RuntimePlatform.Android && toScale != 1f)
			EtceteraAndroid.scaleImageAtPath(path, toScale);
	}

	// this is where the texture is sent after it's been obtained some how for any platform
	private void ProcessTexture(Texture2D texture, Vector2 imageSize)
	{
		Debug.Log("***********************<Android><iOS>textureLoaded imageSize " + imageSize + " at time " + Time.time );

		// we need to alter the scaling so the image isn't abiguous
		Vector3 newScale = m_PhotoPlane.gameObject.transform.localScale;
		// A 1024x768 photo gives 1.333. The current x scale is multiplied by this value, not
		// replaced.
		m_PolyAspectRatio = imageSize.x / imageSize.y;
		newScale.x *= m_PolyAspectRatio;
		m_PhotoPlane.gameObject.transform.localScale = newScale;
		
		m_PhotoPlane.renderer.material.mainTexture = texture;
		
		// The texture is assigned before the screen switch so the share screen never shows the
		// previous image.
		GoToShareScreen();

		// play sfx for photobooth
		if( m_MCP != null )
		{
			m_PhotoBoothSoundSource.Stop();
			m_PhotoBoothSoundSource.clip = m_PhotoBoothClips[UnityEngine.Random.Range(0, m_PhotoBoothClips.Length)];
			Debug.Log("play photobooth sfx");
			m_MCP.PlaySound(m_PhotoBoothSoundSource, MCP.eSoundType.SPEECH);
		}

		m_MCP.HideBezel();
	}

	private void SwitchScreen(GameObject fromScreen, GameObject toScreen, ePBScreens toScreenID)
	{
		// The target screen is activated before the source is deactivated.
		toScreen.SetActiveRecursively(true);
		fromScreen.SetActiveRecursively(false);

		// Off iPhone, entering the share screen plays a random photobooth clip as speech.
		if( Application.platform != RuntimePlatform.IPhonePlayer )
		{
			if( toScreenID == ePBScreens.SHARE_IMAGE &&
				m_MCP != null )
			{
				m_PhotoBoothSoundSource.Stop();
				m_PhotoBoothSoundSource.clip = m_PhotoBoothClips[UnityEngine.Random.Range(0, m_PhotoBoothClips.Length)];
				m_MCP.PlaySound(m_PhotoBoothSoundSource, MCP.eSoundType.SPEECH);
			}
		}
	}	// private void SwitchScreen(GameObject fromScreen, GameObject toScreen, ePBScreens toScreenID)
	
	/// <summary>
	/// Removes exactly the six handlers added in Start. These events are static, so without this
	/// they would keep calling into a destroyed booth.
	/// </summary>
	void OnDisable()
	{
		EtceteraAndroidManager.albumChooserCancelledEvent -= albumChooserCancelledEventCallback;
		EtceteraAndroidManager.albumChooserSucceededEvent -= albumChooserSucceededEventCallback;
		EtceteraAndroidManager.photoChooserCancelledEvent -= photoChooserCancelledEventCallback;
		EtceteraAndroidManager.photoChooserSucceededEvent -= photoChooserSucceededEventCallback;
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEventCallback;
		EtceteraAndroidManager.alertCancelledEvent -= alertCancelledEventCallback;
	}
}	// public class PhotoBooth : MonoBehaviour
