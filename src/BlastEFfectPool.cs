/*
 * Pools blast particle systems. Start creates four from the prefab, and GetEffect hands out the
 * first stopped one, or creates and keeps a new one when all are playing, so the pool only grows.
 * Start must run before GetEffect.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlastEFfectPool : MonoBehaviour {

	[SerializeField]
	private GameObject effectPrefab; 

	private int poolStartSize = 4; 


	private List<ParticleSystem> effects; 
	// Use this for initialization
	void Start () {
		effects = new List<ParticleSystem> (); 
		for(int i =0;i<poolStartSize; i++){
			var go = GameObject.Instantiate (effectPrefab); 
			go.transform.parent = this.transform; 
			effects.Add(go.GetComponent<ParticleSystem>());
		}
	}

	public ParticleSystem GetEffect(){
		foreach (var effect in effects) {
			if(effect.isStopped)
				return effect; 
		}

		var go = GameObject.Instantiate (effectPrefab); 
		go.transform.parent = this.transform; 
		ParticleSystem ps = go.GetComponent<ParticleSystem> (); 
		effects.Add (ps); 
		return ps; 
	}
}
