/*
 * On Start, converts the inspector text with ArabicFixer and writes the result into this object's
 * GUIText.
 */
using UnityEngine;
using ArabicSupport ;

[System.Serializable]
public class FixGUITextJS : MonoBehaviour {
	public string text = "";
	public bool tashkeel = true;
	public bool hinduNumbers = true;
	
	virtual public void  Start (){
			
			// Runs only once, so later changes to text are not shown; a GUIText must be on the
			// same object.
			gameObject.GetComponent<GUIText>().text = ArabicFixer.Fix(text,tashkeel,hinduNumbers);
	}
	 
	virtual public void  Update (){}
    public virtual void Main() {}
}
