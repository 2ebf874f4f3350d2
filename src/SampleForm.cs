/*
 * Keeps the most recently awakened instance as a static singleton reachable through GetInstance;
 * every other method has an empty body.
 */
using UnityEngine;

public class SampleForm : MonoBehaviour {
	private static SampleForm instance = null;

	public static SampleForm GetInstance(){
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	public void Setup()
	{
	}

	public void Opening(){

	}
	
	public void Closing()
	{
	}

	public void Exit(){
	}
	
	void dataInput()
	{
	}

	public void PressExit(){
	}

}
