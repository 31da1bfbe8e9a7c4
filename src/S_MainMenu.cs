using UnityEngine;
using UnityEngine.UI;                   //añadimos está libreria para poder usar User Interfaces



/// <summary>
/// Script que controla el menú principal
/// </summary>

using UnityEngine.SceneManagement;		//usamos esta libreria para poder cargar escenas




public class S_MainMenu : MonoBehaviour {



	public Button Play;
	public Button Options;
	public Button Exit;

	public GameObject OptionsPanel;

	public void LoadScene0(){
		
		// Scene indices follow the build settings order.
		SceneManager.LoadScene (0);
		
	}
	public void LoadScene1(){
		
		SceneManager.LoadScene (1);
		
	}

	public void LoadScene2(){
		
		SceneManager.LoadScene (2);
		
	}

	public void LoadScene3(){
		
		SceneManager.LoadScene (3);
		
	}

	public void LoadScene4(){
		
		SceneManager.LoadScene (4);
		
	}



	public void ExitButton(){

		Application.Quit();
	}

	public void OpenOptionsButton(){
		
		
		// The main buttons are disabled while the panel is open so clicks cannot reach them
		// through it.
		OptionsPanel.SetActive (true);
		
		Play.interactable=false;
		Options.interactable=false;
		Exit.interactable=false;
		
	}
	public void CloseOptionsButton(){

		OptionsPanel.SetActive (false);
		
		// Closing must undo every change made when opening, or the menu stays locked.
		Play.interactable=true;
		Options.interactable=true;
		Exit.interactable=true;
		
	}




}
