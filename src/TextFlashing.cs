using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the fight message Texts. Each message flashes up at full strength and fades out over
/// the fade time given with it (FightSceneManagement.fight_messages_fadetime, from the options).
/// </summary>
public class TextFlashing : MonoBehaviour {
	
	// A fade time below this is raised to it, so a message is always seen for a moment.
	float minimum_fadetime = 0.1f;
	
	bool fading;
	float fadestart;
	float fadelength;
	
	/// <summary>
	/// A new message replaces the one still fading and restarts the fade.
	/// </summary>
	public void show_text_and_start_fading(string message, float fadetime){
		Text thetext = GetComponent<Text>();
		thetext.text = message;
		set_alpha(thetext, 1.0f);
		fadestart = Time.time;
		fadelength = Mathf.Max(minimum_fadetime, fadetime);
		fading = true;
	}
	
	//PRIVATE
	void set_alpha(Text thetext, float alpha){
		Color c = thetext.color;
		c.a = alpha;
		thetext.color = c;
	}
	
	/// <summary>
	/// Alpha falls linearly from 1 to 0 over the fade length. Then the text is blanked and the
	/// alpha restored for the next message.
	/// </summary>
	void Update(){
		if(fading){
			Text thetext = GetComponent<Text>();
			float passed = Time.time - fadestart;
			if(passed >= fadelength){
				fading = false;
				thetext.text = string.Empty;
				set_alpha(thetext, 1.0f);
			}
			else{
				set_alpha(thetext, 1.0f - passed / fadelength);
			}
		}
	}
}
