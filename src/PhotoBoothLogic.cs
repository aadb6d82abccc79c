/*
 * Runs the share-screen buttons: Facebook, Twitter, email and save-to-gallery. Each button handler
 * shows the busy bezel through m_MCP, or first asks the user to log in, and starts a coroutine.
 * The coroutine hides the back and share buttons, captures the screen, hands the image to the
 * service, then reactivates the buttons and calls Localization.Localize. All of them share m_MCP,
 * m_BackButton and m_ShareButtons, and rely on GetScreenShotBytes or ResizeImage from the other
 * half of the class. Four lookup methods pick the message text for the current language, and each
 * treats an out-of-range language as English.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;

// Sharing part of PhotoBooth class
public partial class PhotoBooth
{
	/// <summary>
	/// With no valid session this only starts the login with the publish_stream permission and
	/// posts nothing, so the user must press the button again once logged in. The bezel is shown
	/// only on the posting branch.
	/// </summary>
	private void FacebookButton()
	{
		if( FacebookAndroid.isSessionValid() == false )
		{
			Debug.Log("*********<Android> about to loginWithRequestedPermissions to facebook");
			FacebookAndroid.loginWithRequestedPermissions( new string[] { "publish_stream" } );
		}
		else
		{
			Debug.Log("*********<Android> about to send facebook photo with message: " + GetLocalizedFacebookPhotoBoothText());
			m_MCP.ShowBezelWithLabel(string.Empty);
			StartCoroutine(StartFacebookPhoto());
		}
	}

	private IEnumerator StartFacebookPhoto()
	{
		// The buttons are hidden before the frame is captured so they do not appear in the shared
		// image.
		if( m_BackButton != null )
		{
			((Component)m_BackButton).gameObject.SetActiveRecursively(false);
		}

		if( m_ShareButtons != null )
		{
			m_ShareButtons.SetActiveRecursively(false);
		}

		string tempName = Guid.NewGuid().ToString() + ".png";

		string msg = GetLocalizedFacebookPhotoBoothText();

		// ReadPixels in GetScreenShotBytes reads the frame buffer, so it must run after rendering
		// has finished. Waiting for the end of the frame also lets the button hiding above take
		// effect in that frame.
		yield return new WaitForEndOfFrame();

		byte[] bytes = GetScreenShotBytes();

		// On an empty capture the bezel is hidden here. Otherwise it stays up until
		// facebookAndroidPhotoCallback hides it.
		if( bytes == null || bytes.Length == 0 )
		{
			Debug.LogError("*******<Android> ERROR: invalid bytes for screen shot");
			m_MCP.HideBezel();
		}
		else
		{
			// postImage returns before the upload finishes, and the result arrives later in
			// facebookAndroidPhotoCallback.
			Facebook.instance.postImage( bytes, msg, facebookAndroidPhotoCallback );
		}

		// The buttons come back right after the post is started, not when it completes, so they
		// can be pressed while the upload is still running.
		if( m_BackButton != null )
		{
			((Component)m_BackButton).gameObject.SetActiveRecursively(true);
		}

		if( m_ShareButtons != null )
		{
			m_ShareButtons.SetActiveRecursively(true);
		}

		Localization.Localize();
	}	// IEnumerator StartFacebookPhoto()

	/// <summary>
	/// Both branches hide the bezel before showing an OK alert. A non-null error shows the error
	/// text, while success logs the result object and records an analytics event named "Photo
	/// Facebook".
	/// </summary>
	void facebookAndroidPhotoCallback( string error, object result )
	{
		Debug.Log( "*********<Android> facebookAndroidPostCallback" );
		
		if( error != null )
		{
			Debug.LogError( "***********<Android> ERROR: failed android photo post" + error );

			string descString = "Error: Facebook custom request callback failed: " + error;

			m_MCP.HideBezel();

			m_MCP.ShowAlertWithButton( string.Empty, descString, "OK" );
		}
		else
		{
			Debug.Log("***********<Android> successful facebook android photo post");
			ResultLogger.logObject( result );

			string nameString = "Photo upload successful.";

			m_MCP.HideBezel();
			m_MCP.ShowAlertWithButton( string.Empty, nameString, "OK" );


			m_MCP.LogFlurryEvent( "Photo Facebook", false );
		}

	}	// void facebookAndroidPhotoCallback( string error, object result )


	// the string that appears when you share an image on fb via the photobooth. should vary by lang
	private string GetLocalizedFacebookPhotoBoothText()
	{
		// Any value at or past NUM_LANGS is logged and replaced by English, so that value still
		// gets a message.
		Localization.eLangs curLang = Localization.GetCurrentLang();

		if( curLang >= Localization.eLangs.NUM_LANGS )
		{
			Debug.LogError("ERROR: invalid lang: " + curLang);
			curLang = Localization.eLangs.ENGLISH;
		}

		string ret = string.Empty;
		switch( curLang )
		{
			case Localization.eLangs.BRAZILLIAN:
				ret =  "Eu e o General Aladeen depois da vit??ria nos Jogos de Wadiya. Baixe o aplicativo e ajude O Ditador a vencer!  http://link.example/fb  Depois d?? uma olhada no trailer do filme em www.trailer-br.example";
				break;
			case Localization.eLangs.ENGLISH:
				ret = "Me & General Aladeen after winning in the Wadiyan Games. Get the App & help The Dictator win! http://link.example/fb  Then check out the movie trailer at www.movie-trailer.example";
				break;
			case Localization.eLangs.GERMAN:
				ret = "Ich & Admiral General Aladeen nach unserem Sieg bei den Spielen von Wadiya. Hol dir die App & hilf dem Diktator den Sieg zu erringen! http://link.example/fb. Sieh dir auch den Trailer zum Film an unter http://www.trailer-de.example/";
				break;
			case Localization.eLangs.SPANISH:
				ret = "Yo y el General Aladeen despu??s de ganar en los Juegos de Wadiya. ??Descarga la aplicaci??n y ayuda a El Dictador a ganar! http://link.example/fb Despu??s mira el trailer de la pel??cula en http://www.trailer-es.example/";
				break;
			case Localization.eLangs.FRENCH:
				ret = "Le G??n??ral Aladeen et moi apr??s avoir remport?? la victoire aux Jeux de Wadiya. R??cup??re l'appli et aide le Guide Supr??me ?? gagner ! http://link.example/fb Regarde aussi la bande-annonce du film en allant sur : http://www.movie-trailer.example/fr/";
				break;
			case Localization.eLangs.ITALIAN:
				ret = "Io e l'Ammiraglio Generale Aladeen dopo aver vinto i Giochi Wadiyani. Scarica la App e aiuta il Dittatore a vincere!  http://link.example/fb Poi guarda il trailer su http://www.trailer-it.example";
				break;
			case Localization.eLangs.LATIN:
				ret = "Yo y el General Aladeen despu??s de ganar en los Juegos de Wadiya. ??Descarga la aplicaci??n y ayuda a El Dictador a ganar! http://link.example/fb Despu??s ve el trailer de la pel??cula en http://www.trailer-mx.example";
				break;
			case Localization.eLangs.PORTUGUESE:
				ret = "Eu & o General Aladeen depois da vit??ria nos Jogos de Wadiya. Descarrega a App & ajuda O Ditador a vencer! http://link.example/fb Depois aproveita para ver o trailer do filme em www.trailer-pt.example";
				break;
			case Localization.eLangs.RUSSIAN:
				ret = "?? ?? ?????????????? ???????????? ?????????? ???????????? ?? ?????????????????? ??????????. ???????????? ???????????????????? ?? ???????????? ?????????????????? ????????????????! http://link.example/fb  ?? ?????????? ???????????????? ?????????????? ???????????? ?????????????????? ???? www.trailer-ru.example";
				break;
			// Reached only by a value below NUM_LANGS that has no case, for example a negative
			// one. It returns an empty message.
			default:
				Debug.LogError("ERROR: invalid langugae for email score: " + curLang );
				ret = string.Empty;
				break;
		}
		return ret;
	}	// private string GetLocalizedFacebookPhotoBoothText()

	/// <summary>
	/// Same shape as FacebookButton: when not logged in, only the login dialog opens and no post is
	/// made.
	/// </summary>
	private void TwitterButton() 
	{
		if( TwitterAndroid.isLoggedIn() == false )
		{
			Debug.Log("***************<Android> gonna show twitter login dialog");
			TwitterAndroid.showLoginDialog();
		}
		else
		{
			Debug.Log("***************<Android> gonna post an image to twitter");
			// Do web stuff here to post image to twitter

			m_MCP.ShowBezelWithLabel(string.Empty);
			// The bezel shown just before this stays up through the capture.
			StartCoroutine(StartTwitterPhoto());
		}
	}

	private IEnumerator StartTwitterPhoto()
	{
		if( m_BackButton != null )
		{
			((Component)m_BackButton).gameObject.SetActiveRecursively(false);
		}
		
		if( m_ShareButtons != null )
		{
			m_ShareButtons.SetActiveRecursively(false);
		}

		string tempName = Guid.NewGuid().ToString() + ".png";

		string msg = GetLocalizedTwitterPhotoBoothText();

		// Same end-of-frame wait as the Facebook path, needed for the ReadPixels capture.
		yield return new WaitForEndOfFrame();

		byte[] bytes = GetScreenShotBytes();

		if( bytes == null || bytes.Length == 0 )
		{
			Debug.LogError("*******<Android> ERROR: invalid bytes for screen shot");
			m_MCP.HideBezel();
		}
		else
		{
			// After the post is handed over, m_MCP is told it is a photo post. This branch leaves
			// the bezel shown, while the empty-capture branch hides it.
			TwitterAndroid.postUpdateWithImage(msg, bytes);

			m_MCP.SetTwitterPostType( MCP.eTwitterPostType.PHOTO_TWITTER );
		}

		if( m_BackButton != null )
		{
			((Component)m_BackButton).gameObject.SetActiveRecursively(true);
		}
		
		if( m_ShareButtons != null )
		{
			m_ShareButtons.SetActiveRecursively(true);
		}

		Localization.Localize();
	}	// IEnumerator StartTwitterPhoto()


	/// <summary>
	/// Same language handling as the Facebook text, with shorter messages.
	/// </summary>
	private string GetLocalizedTwitterPhotoBoothText()
	{
		Localization.eLangs curLang = Localization.GetCurrentLang();

		if( curLang >= Localization.eLangs.NUM_LANGS )
		{
			Debug.LogError("ERROR: invalid lang: " + curLang);
			curLang = Localization.eLangs.ENGLISH;
		}

		string ret = string.Empty;
		switch( curLang )
		{
			case Localization.eLangs.BRAZILLIAN:
				ret = "Eu e o General Aladeen depois da vit??ria nos Jogos de Wadiya. Baixe o aplicativo e ajude O Ditador a vencer! http://link.example/tw @ExampleGameAccount";
				break;
			case Localization.eLangs.ENGLISH:
				ret = "Me & General Aladeen at the Wadiyan Games. Get the App & help The Dictator win! http://link.example/tw @ExampleGameAccount";
				break;
			case Localization.eLangs.GERMAN:
				ret = "Ich & General Aladeen bei den Spielen von Wadiya. Hol dir die App & hilf dem Diktator siegen! http://link.example/tw @ExampleGameAccount";
				break;
			case Localization.eLangs.SPANISH:
				ret = "Yo y el General Aladeen en los Juegos de Wadiya. ??Descarga la aplicaci??n y ayuda a El Dictador a ganar! http://link.example/tw @ExampleGameAccount";
				break;
			case Localization.eLangs.FRENCH:
				ret = "Le G??n??ral Aladeen et moi aux jeux de Wadiya. R??cup??re l'appli et aide The Dictator ?? gagner ! http://link.example/tw @ExampleGameAccount";
				break;
			case Localization.eLangs.ITALIAN:
				ret = "Io e l'Ammiraglio Generale Aladeen ai Giochi Wadiyani. Scarica la App e aiuta il Dittatore a vincere! http://link.example/tw @ExampleGameAccount";
				break;
			case Localization.eLangs.LATIN:
				ret = "Yo y el General Aladeen en los Juegos de Wadiya. ??Descarga la aplicaci??n y ayuda a El Dictador a ganar! http://link.example/tw @ExampleGameAccount";
				break;
			case Localization.eLangs.PORTUGUESE:
				ret = "Eu & o General Aladeen nos Jogos de Wadiya. Saca a App & ajuda o Ditador a vencer! http://link.example/tw @ExampleGameAccount";
				break;
			case Localization.eLangs.RUSSIAN:
				ret = "?? ?? ?????????????? ???????????? ???? ?????????????????? ??????????. ???????????? ???????????????????? ?? ???????????? ?????????????????? ????????????????! http://link.example/tw @ExampleGameAccount";
				break;
			default:
				Debug.LogError("ERROR: invalid langugae for email score: " + curLang );
				ret = string.Empty;
				break;
		}
		return ret;
	}	// private string GetLocalizedTwitterPhotoBoothText()


	/// <summary>
	/// The bezel is shown here and hidden inside StartEmailPhoto, on Android before the composer
	/// opens.
	/// </summary>
	private void EmailButton() 
	{
		m_MCP.ShowBezelWithLabel(string.Empty);
		StartCoroutine(StartEmailPhoto());
		// StartCoroutine runs the coroutine up to its first yield before returning. Off Android
		// there is no yield, so the bezel is already hidden and the buttons restored by the time
		// this log runs.
		Debug.Log("Sending email photobooth with subject: " + GetLocalizedEmailPhotoBoothSubject() + " and msg: " + GetLocalizedEmailPhotoBoothText());
	}

	/// <summary>
	/// Hides the buttons and builds subject and message. Only on Android does it then capture the
	/// screen to a file and open the email composer with that file attached.
	/// </summary>
	private IEnumerator StartEmailPhoto()
	{
		if( m_BackButton != null )
		{
			((Component)m_BackButton).gameObject.SetActiveRecursively(false);
		}

		if( m_ShareButtons != null )
		{
			m_ShareButtons.SetActiveRecursively(false);
		}
		
		// A new GUID per press gives each screenshot a distinct file name, so an earlier capture
		// is not overwritten.
		string tempName = Guid.NewGuid().ToString() + ".png";
		string subject = GetLocalizedEmailPhotoBoothSubject(); 
		string msg = GetLocalizedEmailPhotoBoothText();

		Debug.Log("Sending email photobooth with subject: " + subject + " and msg: " + msg);
		
		// Only Android captures and opens the composer. Other platforms only hide the bezel.
		if( Application.platform == RuntimePlatform.Android )
		{	
			// Need to wait until the image is written before we can use it to email
			yield return StartCoroutine(EtceteraAndroid.takeScreenShotNEW( tempName ));
		
			string saveImagePath = Path.Combine( Application.persistentDataPath, tempName);

			// this resizes it if needed. otherwise no harm
			ResizeImage(saveImagePath, new Vector2(Screen.width, Screen.height));

			// The bezel is hidden before the composer opens, so it is not left over the game when
			// the user returns.
			m_MCP.HideBezel();
			
			// The empty first argument leaves the recipient blank for the user to fill in.
			EtceteraAndroid.showEmailComposer("", subject, msg, false, saveImagePath);
		}
		else
		{
			m_MCP.HideBezel();
		}

		if( m_BackButton != null )
		{
			((Component)m_BackButton).gameObject.SetActiveRecursively(true);
		}

		if( m_ShareButtons != null )
		{
			m_ShareButtons.SetActiveRecursively(true);
		}

		Localization.Localize();

		// The event is logged on every platform, including those where no email was composed.
		m_MCP.LogFlurryEvent( "Photo Email", false );
	}	// IEnumerator StartEmailPhoto()

	// used for emailing share image in photobooth. should vary by language
	private string GetLocalizedEmailPhotoBoothSubject()
	{
		// Same out-of-range fallback to English as the other text lookups. These are the subjects,
		// the body comes from GetLocalizedEmailPhotoBoothText.
		Localization.eLangs curLang = Localization.GetCurrentLang();

		if( curLang >= Localization.eLangs.NUM_LANGS )
		{
			Debug.LogError("ERROR: invalid lang: " + curLang);
			curLang = Localization.eLangs.ENGLISH;
		}

		string ret = string.Empty;
		switch( curLang )
		{
			case Localization.eLangs.BRAZILLIAN:
				ret = "O Ditador: Jogos de Wadiya!";
				break;
			case Localization.eLangs.ENGLISH:
				ret = "The Dictator: Wadiyan Games!";
				break;
			case Localization.eLangs.GERMAN:
				ret = "Der Diktator: Die Spiele von Wadiya!";
				break;
			case Localization.eLangs.SPANISH:
				ret = "??El Dictador: Los Juegos de Wadiya!";
				break;
			case Localization.eLangs.FRENCH:
				ret = "The Dictator : les Jeux de Wadiya !";
				break;
			case Localization.eLangs.ITALIAN:
				ret = "Il Dittatore: Giochi Wadiyani!";
				break;
			case Localization.eLangs.LATIN:
				ret = "??El Dictador: Los Juegos de Wadiya!";
				break;
			case Localization.eLangs.PORTUGUESE:
				ret = "O Ditador: Jogos de Wadiya!";
				break;
			case Localization.eLangs.RUSSIAN:
				ret = "????????????????: ?????????????????? ????????";
				break;
			default:
				Debug.LogError("ERROR: invalid langugae for email score: " + curLang );
				ret = string.Empty;
				break;
		}
		return ret;
	}	// private string GetLocalizedEmailPhotoBoothSubject()

	// and string in email text of sharing image from photobooth. should vary by language
	private string GetLocalizedEmailPhotoBoothText()
	{
		// Same fallback as above. The bodies match the Facebook texts in wording, apart from the
		// link part.
		Localization.eLangs curLang = Localization.GetCurrentLang();

		if( curLang >= Localization.eLangs.NUM_LANGS )
		{
			Debug.LogError("ERROR: invalid lang: " + curLang);
			curLang = Localization.eLangs.ENGLISH;
		}

		string ret = string.Empty;
		switch( curLang )
		{
			case Localization.eLangs.BRAZILLIAN:
				ret =  "Eu e o General Aladeen depois da vit??ria nos Jogos de Wadiya. Baixe o aplicativo e ajude O Ditador a vencer! http://link.example/mail Depois d?? uma olhada no trailer do filme em www.trailer-br.example";
				break;
			case Localization.eLangs.ENGLISH:
				ret = "Me & General Aladeen after winning in the Wadiyan Games. Get the App & help The Dictator win! http://link.example/mail  Then check out the movie trailer at www.movie-trailer.example";
				break;
			case Localization.eLangs.GERMAN:
				ret = "Ich & Admiral General Aladeen nach unserem Sieg bei den Spielen von Wadiya. Hol dir die App & hilf dem Diktator den Sieg zu erringen! http://link.example/mail. Sieh dir auch den Trailer zum Film an unter http://www.trailer-de.example/.";
				break;
			case Localization.eLangs.SPANISH:
				ret = "Yo y el General Aladeen despu??s de ganar en los Juegos de Wadiya. ??Descarga la aplicaci??n y ayuda a El Dictador a ganar! http://link.example/mail Despu??s mira el trailer de la pel??cula en http://www.trailer-es.example/";
				break;
			case Localization.eLangs.FRENCH:
				ret = "Le G??n??ral Aladeen et moi apr??s avoir remport?? la victoire aux Jeux de Wadiya. R??cup??re l'appli et aide le Guide Supr??me ?? gagner ! http://link.example/mail Regarde aussi la bande-annonce du film en allant sur : http://www.movie-trailer.example/fr/";
				break;
			case Localization.eLangs.ITALIAN:
				ret = "Io e l'Ammiraglio Generale Aladeen dopo aver vinto i Giochi Wadiyani. Scarica la App e aiuta il Dittatore a vincere! http://link.example/mail  Poi guarda il trailer su http://www.trailer-it.example";
				break;
			case Localization.eLangs.LATIN:
				ret = "Yo y el General Aladeen despu??s de ganar en los Juegos de Wadiya. ??Descarga la aplicaci??n y ayuda a El Dictador a ganar! http://link.example/mail Despu??s ve el trailer de la pel??cula en http://www.trailer-mx.example";
				break;
			case Localization.eLangs.PORTUGUESE:
				ret = "Eu & o General Aladeen depois da vit??ria nos Jogos de Wadiya. Descarrega a App & ajuda O Ditador a vencer! http://link.example/mail Depois aproveita para ver o trailer do filme em www.trailer-pt.example";
				break;
			case Localization.eLangs.RUSSIAN:
				ret = "?? ?? ?????????????? ???????????? ?????????? ???????????? ?? ?????????????????? ??????????. ???????????? ???????????????????? ?? ???????????? ?????????????????? ????????????????! http://link.example/mail  ?? ?????????? ???????????????? ?????????????? ???????????? ?????????????????? ???? www.trailer-ru.example";
				break;
			default:
				Debug.LogError("ERROR: invalid langugae for email score: " + curLang );
				ret = string.Empty;
				break;
		}
		return ret;
	}	// private string GetLocalizedEmailPhotoBoothText()
	
	
	/// <summary>
	/// Calling the IEnumerator method directly would only create an iterator and run none of its
	/// body, so this void wrapper starts it as a coroutine.
	/// </summary>
	private void SaveImageButtonVoid()
	{
		StartCoroutine(SaveImageButton());
	}

	private IEnumerator SaveImageButton()
	{
		// The bezel is shown first and hidden only after the file is saved and the buttons are
		// restored.
		m_MCP.ShowBezelWithLabel(string.Empty);

		if( m_BackButton != null )
		{
			((Component)m_BackButton).gameObject.SetActiveRecursively(false);
		}
		
		if( m_ShareButtons != null )
		{
			m_ShareButtons.SetActiveRecursively(false);
		}

		string tempName = Guid.NewGuid().ToString() + ".png";

		// The same screenshot-to-file path as the email share, with no platform check around it.
		yield return StartCoroutine(EtceteraAndroid.takeScreenShotNEW( tempName ));

		string path = Path.Combine( Application.persistentDataPath, tempName );

		// this resizes it if needed. otherwise no harm
		ResizeImage(path, new Vector2(Screen.width, Screen.height));

		// The returned flag decides the failure alert below. The string is passed to the gallery
		// save with the image path.
		bool didSave = EtceteraAndroid.saveImageToGallery(path, "Dictator Photo Share!");

		if( m_BackButton != null )
		{
			((Component)m_BackButton).gameObject.SetActiveRecursively(true);
		}
		
		if( m_ShareButtons != null )
		{
			m_ShareButtons.SetActiveRecursively(true);
		}

		Localization.Localize();

		// The bezel is hidden before any failure alert, so the alert is not shown under it.
		m_MCP.HideBezel();
		if( !didSave )
		{
			EtceteraAndroid.showAlert("Error.", "Image not saved to gallery.", "OK" );
		}

		// Logged whether or not the save succeeded.
		m_MCP.LogFlurryEvent( "Photo Save", false );
	}	// IEnumerator SaveImageButton()
	
	

	private void CombineButton()
	{
	}
}	// public class PhotoBooth : MonoBehaviour
