/*
 * Controls one floating combat number with four child texts: damage, poison, heal and miss. A show
 * method fills one of them and starts a small timer loop run by Update. The label jiggles 13 times
 * around its start point at 0.05-second steps, then fades in four 0.25 alpha steps. Finally it
 * clears its text and returns to the start position.
 */
using UnityEngine;
using UnityEngine.UI;

public class FightTextBehaviour : MonoBehaviour
{
    /// <summary>
    /// Timer state read by Update. waiting_for_what is either "tremble" or "fade".
    /// </summary>
    public bool waiting_on_timer;
    public float waiting_timertrigger;
    public string waiting_for_what;

    //                      vars
    GameObject DamageText;              // switch 
    /// <summary>
    /// The child text objects are bound lazily by initiate_everything, in child order 0..3.
    /// </summary>
    GameObject PoisonText;
    GameObject HealText;
    GameObject MissText;


    float fadevalue;
    /// <summary>
    /// Counts jiggle steps. It is reset to 1 at every new show.
    /// </summary>
    int tremblecounter;

    float start_x;
    float start_y;

    /// <summary>
    /// Guards the child lookup so it happens only once.
    /// </summary>
    bool initiated;

    public void clear_texts()
    {
        // Binds the children first, so this is safe to call before any show method.
        initiate_everything();
        DamageText.GetComponent<Text>().text = string.Empty;
        PoisonText.GetComponent<Text>().text = string.Empty;
        HealText.GetComponent<Text>().text = string.Empty;
        MissText.GetComponent<Text>().text = string.Empty;
    }

    void clear_variables_and_texts()
    {
        clear_texts();
        // A previous fade leaves alpha at 0, so every new show restores full opacity.
        fadevalue = 1.0f;
        set_fade();
        tremblecounter = 1;
    }





    void set_fade()
    {
        Color texcol = DamageText.GetComponent<Text>().color;
        DamageText.GetComponent<Text>().color = new Color(texcol.r, texcol.g, texcol.b, fadevalue);
        texcol = PoisonText.GetComponent<Text>().color;
        PoisonText.GetComponent<Text>().color = new Color(texcol.r, texcol.g, texcol.b, fadevalue);
        texcol = HealText.GetComponent<Text>().color;
        HealText.GetComponent<Text>().color = new Color(texcol.r, texcol.g, texcol.b, fadevalue);
        texcol = MissText.GetComponent<Text>().color;
        MissText.GetComponent<Text>().color = new Color(texcol.r, texcol.g, texcol.b, fadevalue);
    }

    void fade_a_bit()
    {
        // From 1.0 the alpha goes to 0.75, 0.5, 0.25 and then 0. The fourth step clears the texts
        // and moves the label back.
        fadevalue += -0.25f;
        set_fade();
        if (fadevalue < 0.01f) { fadevalue = 0; waiting_on_timer = false; clear_texts(); set_original_pos(); }
        else { waiting_on_timer = true; waiting_for_what = "fade"; waiting_timertrigger = Time.time + 0.05f; }
    }

    /// <summary>
    /// The child references must already be bound, for example by calling clear_texts first.
    /// </summary>
    public void set_all_fontsizes_for_children(int fsize)
    {
        DamageText.GetComponent<Text>().fontSize = fsize;
        PoisonText.GetComponent<Text>().fontSize = fsize;
        HealText.GetComponent<Text>().fontSize = fsize;
        MissText.GetComponent<Text>().fontSize = fsize;
    }

    public void force_specific_Unitylocalpos(float x, float y)
    {
        transform.localPosition = new Vector3(x, y, transform.localPosition.z);
    }

    void set_new_pos(float x, float y)
    {
        // Keeps the local z, like force_specific_Unitylocalpos.
        transform.localPosition = new Vector3(x, y, transform.localPosition.z);
    }

    void tremble()
    {
        // The counter starts at 1, so steps 2..14 jiggle and the 15th step switches to fading
        // after 0.02 seconds.
        tremblecounter++;
        if (tremblecounter < 15)
        {

            // Each int Random.Range gives -2..2, so the label moves up to 4 units from its start
            // on each axis.
            float new_x = start_x + Random.Range(-2, 3) + Random.Range(-2, 3);
            float new_y = start_y + Random.Range(-2, 3) + Random.Range(-2, 3);
            set_new_pos(new_x, new_y);
            waiting_on_timer = true;
            waiting_for_what = "tremble";
            waiting_timertrigger = Time.time + 0.05f;
        }
        else
        {
            waiting_on_timer = true;
            waiting_for_what = "fade";
            waiting_timertrigger = Time.time + 0.02f;
        }
    }

    void set_original_pos()
    {
        set_new_pos(start_x, start_y);
    }
    //======================================
    public void show_playerpaneldamage(int damage)
    {
        // Zero or negative damage shows nothing and leaves any running animation as it is.
        if (damage > 0)
        {
            clear_variables_and_texts();
            start_x = 0;
            start_y = 0;
            set_original_pos();
            DamageText.GetComponent<Text>().text = "" + damage;
            waiting_on_timer = true;
            waiting_for_what = "tremble";
            waiting_timertrigger = Time.time + 0.05f;
        }
    }
    public void show_playerpanelpoison(int damage)
    {
        if (damage > 0)
        {
            clear_variables_and_texts();
            start_x = 0;
            start_y = 0;
            set_original_pos();
            PoisonText.GetComponent<Text>().text = "" + damage;
            waiting_on_timer = true;
            waiting_for_what = "tremble";
            waiting_timertrigger = Time.time + 0.05f;
        }
    }

    /// <summary>
    /// Unlike the damage and poison versions, heal has no guard, so a heal of 0 shows "0".
    /// </summary>
    public void show_playerpanelheal(int damage)
    {
        clear_variables_and_texts();
        start_x = 0;
        start_y = 0;
        set_original_pos();
        HealText.GetComponent<Text>().text = "" + damage;
        waiting_on_timer = true;
        waiting_for_what = "tremble";
        waiting_timertrigger = Time.time + 0.05f;
    }
    //==================================
    public void show_miss(float startx, float starty)
    {
        // Miss always shows the same fixed text at the given local position.
        clear_variables_and_texts();
        start_x = startx;
        start_y = starty;
        set_new_pos(start_x, start_y);
        MissText.GetComponent<Text>().text = "miss";
        waiting_on_timer = true;
        waiting_for_what = "tremble";
        waiting_timertrigger = Time.time + 0.05f;
    }
    //==========================================

    public void show_damage(float startx, float starty, int damage)
    {
        if (damage > 0)
        {
            clear_variables_and_texts();
            start_x = startx;
            start_y = starty;
            set_new_pos(start_x, start_y);

            DamageText.GetComponent<Text>().text = "" + damage;
            waiting_on_timer = true;
            waiting_for_what = "tremble";
            waiting_timertrigger = Time.time + 0.05f;
        }
    }

    public void show_poison(float startx, float starty, int damage)
    {
        if (damage > 0)
        {
            clear_variables_and_texts();
            start_x = startx;
            start_y = starty;
            set_new_pos(start_x, start_y);

            PoisonText.GetComponent<Text>().text = "" + damage;
            waiting_on_timer = true;
            waiting_for_what = "tremble";
            waiting_timertrigger = Time.time + 0.05f;
        }
    }

    public void show_heal(float startx, float starty, int damage)
    {
        clear_variables_and_texts();
        start_x = startx;
        start_y = starty;
        set_new_pos(start_x, start_y);

        HealText.GetComponent<Text>().text = "" + damage;
        waiting_on_timer = true;
        waiting_for_what = "tremble";
        waiting_timertrigger = Time.time + 0.05f;
    }

    void initiate_everything()
    {
        if (!initiated)
        {
            initiated = true;
            // Relies on the prefab's child order: damage, poison, heal, miss.
            DamageText = transform.GetChild(0).gameObject;

            PoisonText = transform.GetChild(1).gameObject;
            HealText = transform.GetChild(2).gameObject;
            MissText = transform.GetChild(3).gameObject;
            waiting_on_timer = false;
            fadevalue = 1f;
        }
    }

    void Start()
    {
        initiated = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Clears the flag before calling the step, so fade_a_bit or tremble can set the next wait.
        if (waiting_on_timer && Time.time > waiting_timertrigger)
        {
            waiting_on_timer = false;

            if (waiting_for_what.Equals("fade")) { fade_a_bit(); }
            else if (waiting_for_what.Equals("tremble")) { tremble(); }
        }
    }
}
