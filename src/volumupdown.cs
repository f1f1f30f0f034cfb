using UnityEngine;
using UnityEngine.UI;

public class volumupdown : MonoBehaviour
{
    public Slider sound;
    public static float myvolum; 
	// Use this for initialization
	void Start ()
    {
        // Starts at full volume.
        sound.value = sound.maxValue;
    }
	
	// Update is called once per frame
	void Update ()
    {
        myvolum = sound.value;
        // Copied every frame. AudioListener.volume expects 0 to 1, so keep the slider range inside
        // that.
        AudioListener.volume = myvolum;
    }   
   
   
}
