/*
 * Unity component whose public language and country code fields can be edited in the inspector.
 * They default to "en" and "us".
 */
using UnityEngine;

namespace BravoNor.Common {
	public class EditorSpecifiedLocale : MonoBehaviour {

        //===============================================
        //=============== Public Properties ===============
        //=============================================
        public string LanguageCode = "en";
		public string CountryCode = "us";

    }
}
