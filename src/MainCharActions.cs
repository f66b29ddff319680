/*
 * Drives the character's Animator from one-shot flags: each flag set true makes the next Update
 * fire the Transit trigger, set the matching bool parameter and clear the flag.
 */
using UnityEngine;

public class MainCharActions : MonoBehaviour {
	Animator CharAnim;
	public bool SitDie1;
	public bool sitIdle;
	public bool sitTwoHand;
	public bool IdleStand;
	// Use this for initialization
	void Start () {
		CharAnim = gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Flags set in the same frame are all applied, in this order.
		if(sitIdle){
			CharAnim.SetTrigger("Transit");
			CharAnim.SetBool("SitIdle",true);
			sitIdle = false;
		}
		
		if(IdleStand){
			CharAnim.SetTrigger("Transit");
			CharAnim.SetBool("IdleStand",true);
			IdleStand = false;
		}
		
		if(sitTwoHand){
			CharAnim.SetTrigger("Transit");
			CharAnim.SetBool("twoHandSit",true);
			sitTwoHand = false;
		}
		
		if(SitDie1)
		{
			CharAnim.SetTrigger("Transit");
			CharAnim.SetBool("SitDie1",true);
			SitDie1 = false;
		}
	}
}
