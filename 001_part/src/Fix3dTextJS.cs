/*
 * On Start, converts the inspector text with ArabicFixer and writes the result into this object's
 * TextMesh.
 */
using UnityEngine;
using ArabicSupport ;

[System.Serializable]
public class Fix3dTextJS : MonoBehaviour {
	public string text = "";
	public bool tashkeel = true;
	public bool hinduNumbers = true;
	
	virtual public void  Start (){
			
		// Runs only once, so later changes to text are not shown; a TextMesh must be on the same
		// object.
		gameObject.GetComponent<TextMesh>().text = ArabicFixer.Fix(text,tashkeel,hinduNumbers);

	}

	virtual public void  Update (){}
    public virtual void Main() {}
}
