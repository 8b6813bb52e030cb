/*
 * Loads the file for the language chosen in the Inspector.
 */
using UnityEngine;

public class LanguageController : MonoBehaviour {

	public Language currentLanguage;
	
	void Start () {

        LanguageManager.LoadLanguageFile(currentLanguage);
	
	}
	
}
