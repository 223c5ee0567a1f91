/*
 * Runs a step-by-step tutorial. After startDelay seconds PreStart shows the first step's UI
 * element and types its instructions. Next then moves _counter forward, brings the new step's
 * element to the front, can place and animate the mask over it, and types its tips. Gameplay code
 * reports progress through TutorialActionStarted, TutorialActionComplete and Attacks; these mark
 * steps clear and schedule Next one second later. Finish stores a PlayerPrefs flag and loads
 * another scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class TutorialManager : MonoBehaviour
{
	public Tutorial[] tutorial;
	[SeparatorAttribute("Tutorial UI")]
	public GameObject btnNext;
	public GameObject Mask;
	public GameObject overLay;
	public GameObject pnlIns;
	public Text txtIns;
	string Message;

	private int _counter;
	private int lastInvoked;
	private int countAttacks;
	void Start()
	{
		// Invoke calls by method name, so renaming PreStart would stop this call without a compile
		// error.
		Invoke ("PreStart", startDelay);
	}
	[Range(0,10)]
	public float startDelay = 3f;
	public void PreStart()
	{
		// The attack count is reset only here, so it is shared across every later step.
		countAttacks = 0;
		_counter = 0;
		
			// The tutorial array needs at least one entry; an empty array throws here.
			if (tutorial [_counter].UiElement)
				tutorial [_counter].UiElement.SetActive (true);

		StartCoroutine (Instructions (tutorial [_counter].instructions));

	}

	public void Next()
	{

		// The last step finishes the tutorial too, as no step follows it.
		if(tutorial [_counter].finishBtn || _counter == tutorial.Length - 1)
		{
			Finish ();
			return;
		}

		// Stops the previous step's typing coroutines so their text does not keep writing over the
		// new step's tips.
		StopAllCoroutines();
		btnNext.SetActive (false); 

		if(tutorial [_counter].UiElement)
		{
			// The old element goes to first sibling so it draws behind the others; the new element
			// is sent to last sibling so it draws on top.
			tutorial [_counter].UiElement.transform.SetAsFirstSibling();
		}

		_counter++;

		if(tutorial [_counter].UiElement)
		{
			//UiElement
			tutorial [_counter].UiElement.gameObject.SetActive(true);
			tutorial [_counter].UiElement.transform.SetAsLastSibling();
			//Mask
			if (tutorial [_counter].hasMask)
			{
				// The mask copies the element's anchors, pivot and world position so the highlight
				// lands on that element.
				Mask.GetComponent<RectTransform>().anchorMax = tutorial [_counter].UiElement.GetComponent<RectTransform>().anchorMax;
				Mask.GetComponent<RectTransform>().anchorMin = tutorial [_counter].UiElement.GetComponent<RectTransform>().anchorMin;
				Mask.GetComponent<RectTransform> ().pivot = tutorial [_counter].UiElement.GetComponent<RectTransform> ().pivot;
				Mask.transform.position = tutorial [_counter].UiElement.transform.position;
				nextMask ();
			}
		 }

		if(tutorial [_counter].itemToInteract)
			tutorial [_counter].itemToInteract.SetActive (true);

		StartCoroutine (Instructions (tutorial [_counter].instructions));
	}

	void nextMask()
	{
		overLay.SetActive (true);
		Mask.GetComponent<ToJ.Mask>().IsMaskingEnabled=true;
			Mask.GetComponent<DG.Tweening.DOTweenAnimation> ().DORewind ();
			Mask.GetComponent<DG.Tweening.DOTweenAnimation> ().DOPlay ();
		
		
	}



	public void Attacks(int t)
	{
		if (tutorial [t].isClear) 
		{
			return;
		}
		countAttacks++;
		// The count is not per step: three calls in total, across any steps, complete step t.
		if(countAttacks>=3)
		{
			TutorialActionComplete (t);
			tutorial [t].isClear = true;
		}
	}

	public void TutorialActionStarted(int t)
	{
		lastInvoked = t;

		overLay.SetActive (false);
		Mask.GetComponent<ToJ.Mask>().IsMaskingEnabled=false;
		if(tutorial [_counter].animatedHand)
			tutorial [_counter].animatedHand.SetActive (false);
		// Once step lastInvoked is clear, the instruction panel is left visible.
		if (tutorial [lastInvoked].isClear) 
		{
			return;
		}
		pnlIns.SetActive (false);
	}
	public void TutorialActionComplete(int t)
	{
		lastInvoked = t;

		// Tests step t for isClear but marks the current step clear, then schedules Next one
		// second later.
		if (_counter < tutorial.Length && !tutorial [lastInvoked].isClear) 
		{
			tutorial [_counter].isClear = true;
			Invoke ("Next", 1f);
		}

	}
	public void Finish()
	{
		PlayerPrefs.SetInt ("Tutorial", 1);
		SceneManager.LoadScene ("InApp");
	}
	public IEnumerator Instructions(string[] tips)
	{
		int countIns = 0;
		// At most two tips are typed, and the second starts insDelay seconds after the first.
		if (tips.Length > 0 && tips[countIns]!= null) 
		{
			pnlIns.SetActive (true);
		
			StartCoroutine(Wait_String(tips[countIns]));
			if(tips.Length>1)
			{
				countIns++;
				yield return new WaitForSeconds (tutorial[_counter].insDelay);
				StartCoroutine(Wait_String(tips[countIns]));
			}
				
		}

		// The button shows only after the tips are started; with two tips and insDelay 7 it
		// appears about 7 seconds into the step.
		if(tutorial [_counter].nxtBtn || tutorial [_counter].finishBtn)
		{
			btnNext.SetActive (true);
		}
	}
	IEnumerator Wait_String(string s)
	{
		Message = s;
		txtIns.text = string.Empty;
		// At 0.04 seconds per letter, a 50-letter tip takes about 2 seconds to type.
		foreach (char letter in Message.ToCharArray())
		{
			txtIns.text += letter;
			yield return new WaitForSeconds(0.04f);
		}
	}
	[System.Serializable]
	public class Tutorial
	{
		public GameObject UiElement;
		public GameObject animatedHand;
		public GameObject itemToInteract;
		[TextArea]public string[] instructions;
		public bool hasMask;
		public bool nxtBtn;
		public bool finishBtn;
		public bool isClear;
		/// <summary>
		/// Seconds between the first and second instruction tip.
		/// </summary>
		[Range(3,15)]public float insDelay=7f;
	}
}
