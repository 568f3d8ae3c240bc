using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on a UI Text used for short warnings. show_text puts a message up at full strength, keeps
/// it for a moment and then fades it out in Update until it is gone.
/// </summary>
public class TextFade : MonoBehaviour {
	
	// Seconds the message stays fully visible, then seconds it takes to fade to nothing.
	float showtime = 2.0f;
	float fadetime = 1.0f;
	
	bool fading;
	float fadestart;
	float fadeend;
	
	/// <summary>
	/// Replaces whatever the Text shows, even a message still fading, and starts its timer anew.
	/// </summary>
	public void show_text(string s){
		Text thetext = GetComponent<Text>();
		thetext.text = s;
		set_alpha(thetext, 1.0f);
		fadestart = Time.time + showtime;
		fadeend = fadestart + fadetime;
		fading = true;
	}
	
	/// <summary>
	/// Blanks the Text at once and stops any fading. The alpha is restored, so the next message
	/// shows at full strength.
	/// </summary>
	public void clear_texts(){
		fading = false;
		Text thetext = GetComponent<Text>();
		thetext.text = string.Empty;
		set_alpha(thetext, 1.0f);
	}
	
	//PRIVATE
	void set_alpha(Text thetext, float alpha){
		Color c = thetext.color;
		c.a = alpha;
		thetext.color = c;
	}
	
	/// <summary>
	/// Alpha runs linearly from 1 to 0 between fadestart and fadeend. At the end the text is
	/// blanked and the alpha restored.
	/// </summary>
	void Update(){
		if(fading && Time.time > fadestart){
			Text thetext = GetComponent<Text>();
			if(Time.time >= fadeend){
				fading = false;
				thetext.text = string.Empty;
				set_alpha(thetext, 1.0f);
			}
			else{
				set_alpha(thetext, (fadeend - Time.time) / fadetime);
			}
		}
	}
}
