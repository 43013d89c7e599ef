/*
 * Keeps a UI Text showing the localized string for localizedKey. Start subscribes to the manager's
 * language-change event and applies the current value once. OnDestroy unsubscribes while a manager
 * still exists, so the event stops calling a destroyed component.
 */
using UnityEngine;

namespace SmartLocalization.Editor
{
    [RequireComponent (typeof (UnityEngine.UI.Text))]
    public class LocalizedText : MonoBehaviour 
	{
		UnityEngine.UI.Text textObject;
		public string localizedKey = "INSERT_KEY_HERE";
		
		void Start () 
		{
			textObject = GetComponent<UnityEngine.UI.Text>();

            //Change language handler
            LanguageManager languageManager = LanguageManager.Instance;
            languageManager.OnChangeLanguage += OnChangeLanguage;
            OnChangeLanguage(languageManager);
        }

        void OnDestroy()
		{
			if (LanguageManager.HasInstance)
			{
                LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
			}
		}

        void OnChangeLanguage(LanguageManager languageManager)
		{
            textObject.text = LanguageManager.Instance.GetTextValue(localizedKey); 
        }
	}

}
