/*
 * Represents one fight effect on a target and is built in two steps. The constructor records the
 * target, display text, duration and caster, and sets every impact to zero. add_impact is then
 * called once per impact with a "key@first@second" string; it matches the key, where some keys
 * have alias spellings, and parses both numbers. Poison boost and the three ongoing-damage impacts
 * keep the two numbers as an ordered min/max pair. Every other impact is rolled once to a single
 * random integer between them, so its strength is fixed when the effect is built. A bad number or
 * an unknown key makes add_impact return false without touching any field.
 */
using UnityEngine;
/// <summary>
/// All state is in public fields, and add_impact is the only method; nothing in this class reads
/// the impact values back or counts timeleft down.
/// </summary>
public class fightspellClass
{
    public string targetgroup;
    public int targetID;
    public string displayname;
    /// <summary>
    /// Copied from the constructor's duration argument; no method in this class changes it
    /// afterwards.
    /// </summary>
    public int timeleft;
    /// <summary>
    /// Starts as "none", and origin_ID starts at -1. No constructor parameter sets either one, so a
    /// caller assigns both after construction if they are wanted.
    /// </summary>
    public string origin_spellskill;
    public int origin_ID;
    public int caster_id;
    /// <summary>
    /// Together with poisonboost_max, this is kept as an ordered range rather than rolled:
    /// add_impact stores the smaller parsed number here and the larger one in the max field.
    /// </summary>
    public int poisonboost_min;
    public int poisonboost_max;
    /// <summary>
    /// This and the other single-value impacts below are rolled once inside add_impact, so two
    /// spells built from the same detail string can hold different values.
    /// </summary>
    public int accuracyimpact_absolute;
    public int evadeimpact_absolute;
    public int speedimpact_absolute;
    /// <summary>
    /// Filled by the "physdamage" key with the same inclusive random roll as the absolute fields
    /// around it.
    /// </summary>
    public int physdamageimpact_percent;
    public int crithitimpact_absolute;
    /// <summary>
    /// Each res...impact field is set by the add_impact key with the same stem, for example
    /// "resfire" for this one. Only resparal also accepts a second spelling, "respara".
    /// </summary>
    public int resfireimpact_percentage;
    public int rescoldimpact_percentage;
    public int reselecimpact_percentage;
    public int respoisonimpact_percentage;
    public int resmagicimpact_percentage;
    public int resdrainimpact_percentage;
    public int resstoneimpact_percentage;
    public int rescritimpact_percentage;
    public int ressleepimpact_percentage;
    public int resparalimpact_percentage;
    public int undeadimpact_percentage;
    /// <summary>
    /// Set through any of three keys, "AC", "armor" or "physarmor", and all three write this same
    /// field.
    /// </summary>
    public int physarmorboost_absolute;
    /// <summary>
    /// The three ongoing-damage pairs are stored like poisonboost, as ordered min/max bounds. Each
    /// key has a plain spelling and an underscore spelling, such as "ongfire" and "ong_fire".
    /// </summary>
    public int ongoingfiredam_min;
    public int ongoingfiredam_max;
    public int ongoingmagicdam_min;
    public int ongoingmagicdam_max;
    public int ongoingdamversusundead_min;
    public int ongoingdamversusundead_max;
    /// <summary>
    /// Takes only identity, text and timing data. Every impact field starts at 0 and stays there
    /// until add_impact sets it for a matching key.
    /// </summary>
    public fightspellClass(string t_group, int t_ID, string text, int duration, int caster_ID)
    {
        this.targetgroup = t_group;
        this.targetID = t_ID;
        this.displayname = text;
        this.timeleft = duration;
        this.origin_spellskill = "none";
        this.origin_ID = -1;
        // Adding 0 to an int yields the same value, so caster_id simply equals caster_ID.
        this.caster_id = 0 + caster_ID;
        this.poisonboost_min = 0;
        this.poisonboost_max = 0;
        this.accuracyimpact_absolute = 0;
        this.evadeimpact_absolute = 0;
        this.speedimpact_absolute = 0;
        this.crithitimpact_absolute = 0;
        this.physdamageimpact_percent = 0;
        this.resfireimpact_percentage = 0;
        this.rescoldimpact_percentage = 0;
        this.reselecimpact_percentage = 0;
        this.respoisonimpact_percentage = 0;
        this.resmagicimpact_percentage = 0;
        this.resdrainimpact_percentage = 0;
        this.resstoneimpact_percentage = 0;
        this.rescritimpact_percentage = 0;
        this.ressleepimpact_percentage = 0;
        this.resparalimpact_percentage = 0;
        this.undeadimpact_percentage = 0;
        this.physarmorboost_absolute = 0;
        this.ongoingfiredam_min = 0;
        this.ongoingfiredam_max = 0;
        this.ongoingmagicdam_min = 0;
        this.ongoingmagicdam_max = 0;
        this.ongoingdamversusundead_min = 0;
        this.ongoingdamversusundead_max = 0;
    }

    /// <summary>
    /// Applies one impact described as "key@first@second": the key picks the field, and the two
    /// numbers are the bounds, in either order. Returns true when the key is known and both numbers
    /// parse; otherwise it returns false and leaves every field as it was. A known key needs at
    /// least three '@'-separated parts, because det[1] and det[2] are read without a length check
    /// and a shorter array throws on the index. Extra parts are ignored. Calling it again with the
    /// same key overwrites the earlier value.
    /// </summary>
    public bool add_impact(string detailstring)
    {
        // Only ever goes from true to false. Each failing branch sets it, and nothing sets it
        // back, so a call reports the outcome of the one branch it matched.
        bool impact_added_ok = true;

        // Splits on every '@', so "resfire@10@-5" gives {"resfire", "10", "-5"}. A string without
        // '@' yields one element, which is enough for the unknown-key path but not for any known
        // key.
        string[] det = detailstring.Split('@');
        // Keys are compared with string.Equals, which is ordinal and case-sensitive, so
        // "Poisonboost" falls through every branch to the warning at the end.
        if (det[0].Equals("poisonboost"))
        {
            // These starting zeroes are never stored: when a parse fails, the else branch that
            // writes fields does not run.
            int first = 0;
            int second = 0;
            // The non-short-circuit & runs both TryParse calls even when the first fails, and the
            // negated condition is true when at least one of them failed. int.TryParse accepts a
            // leading sign and surrounding whitespace, and it fails for text outside the int
            // range, such as "3000000000".
            if (!(int.TryParse(det[1], out first) & int.TryParse(det[2], out second)))
            {
                // No field changes on this path and no warning is logged, so a bad number shows up
                // only through the false return.
                impact_added_ok = false;
            }
            else
            {
                // Stored as bounds, not rolled: "poisonboost@8@3" gives min 3 and max 8, so the
                // order of the two numbers in the string does not matter.
                this.poisonboost_min = Mathf.Min(first, second);
                this.poisonboost_max = Mathf.Max(first, second);
            }
        }
        else
        {
            // From here on, each branch rolls one value instead of keeping a range, except the
            // three ongoing-damage keys near the end.
            if (det[0].Equals("accuracy"))
            {
                int first = 0;
                int second = 0;
                if (!(int.TryParse(det[1], out first) & int.TryParse(det[2], out second)))
                {
                    impact_added_ok = false;
                }
                else
                {
                    // Unity's integer Random.Range excludes its upper bound, so adding 1 makes the
                    // larger number reachable. "accuracy@5@2" calls Range(2, 6) and yields 2, 3, 4
                    // or 5. Equal bounds, as in "accuracy@4@4", call Range(4, 5) and always give
                    // 4.
                    this.accuracyimpact_absolute = Random.Range(Mathf.Min(first, second), Mathf.Max(first, second) + 1);
                }
            }
            else
            {
                // Uses the same rolled form as accuracy. Each successful rolled impact draws from
                // UnityEngine.Random's shared static generator, so it advances that global
                // sequence.
                if (det[0].Equals("evade"))
                {
                    int first = 0;
                    int second = 0;
                    if (!(int.TryParse(det[1], out first) & int.TryParse(det[2], out second)))
                    {
                        impact_added_ok = false;
                    }
                    else
                    {
                        // A failed parse leaves the previous evade value in place, which is 0
                        // unless an earlier call set it.
                        this.evadeimpact_absolute = Random.Range(Mathf.Min(first, second), Mathf.Max(first, second) + 1);
                    }
                }
                else
                {
                    // Negative numbers parse and roll like any others: "speed@-10@-20" orders them
                    // into Range(-20, -9), which gives -20 through -10.
                    if (det[0].Equals("speed"))
                    {
                        int first = 0;
                        int second = 0;
                        if (!(int.TryParse(det[1], out first) & int.TryParse(det[2], out second)))
                        {
                            impact_added_ok = false;
                        }
                        else
                        {
                            this.speedimpact_absolute = Random.Range(Mathf.Min(first, second), Mathf.Max(first, second) + 1);
                        }
                    }
                    else
                    {
                        // Writes crithitimpact_absolute, which is a separate field from
                        // rescritimpact_percentage; the "rescrit" key further down sets that one.
                        if (det[0].Equals("crithit"))
                        {
                            int first = 0;
                            int second = 0;
                            if (!(int.TryParse(det[1], out first) & int.TryParse(det[2], out second)))
                            {
                                impact_added_ok = false;
                            }
                            else
                            {
                                this.crithitimpact_absolute = Random.Range(Mathf.Min(first, second), Mathf.Max(first, second) + 1);
                            }
                        }
                        else
                        {
                            // The percent field gets the same inclusive roll. This method does not
                            // limit it to any range, so values above 100 or below 0 are stored as
                            // parsed.
                            if (det[0].Equals("physdamage"))
                            {
                                int first = 0;
                                int second = 0;
                                if (!(int.TryParse(det[1], out first) & int.TryParse(det[2], out second)))
                                {
                                    impact_added_ok = false;
                                }
                                else
                                {
                                    this.physdamageimpact_percent = Random.Range(Mathf.Min(first, second), Mathf.Max(first, second) + 1);
                                }
                            }
                            else
                            {
                                // This is the first resistance key. Each resistance branch writes
                                // only its own field, so a spell can hold several resistance
                                // impacts when add_impact is called once per key.
                                if (det[0].Equals("resfire"))
                                {
                                    int first = 0;
                                    int second = 0;
                                    if (!(int.TryParse(det[1], out first) & int.TryParse(det[2], out second)))
                                    {
                                        impact_added_ok = false;
                                    }
                                    else
                                    {
                                        // Example: "resfire@10@-5" orders the bounds to -5 and 10
                                        // and calls Range(-5, 11), so any whole number from -5 to
                                        // 10 can be stored.
                                        this.resfireimpact_percentage = Random.Range(Mathf.Min(first, second), Mathf.Max(first, second) + 1);
                                    }
                                }
                                else
                                {
                                    if (det[0].Equals("rescold"))
                                    {
                                        int first = 0;
                                        int second = 0;
                                        if (!(int.TryParse(det[1], out first) & int.TryParse(det[2], out second)))
                                        {
                                            impact_added_ok = false;
                                        }
                                        else
                                        {
                                            this.rescoldimpact_percentage = Random.Range(Mathf.Min(first, second), Mathf.Max(first, second) + 1);
                                        }
                                    }
                                    else
                                    {
                                        // The key must be "reselec" exactly; a longer spelling
                                        // does not match, because Equals compares whole strings.
                                        if (det[0].Equals("reselec"))
                                        {
                                            int first = 0;
                                            int second = 0;
                                            if (!(int.TryParse(det[1], out first) & int.TryParse(det[2], out second)))
                                            {
                                                impact_added_ok = false;
                                            }
                                            else
                                            {
                                                this.reselecimpact_percentage = Random.Range(Mathf.Min(first, second), Mathf.Max(first, second) + 1);
                                            }
                                        }
                                        else
                                        {
                                            // Separate from poisonboost: this key writes a single
                                            // rolled value, while poisonboost keeps both bounds.
                                            if (det[0].Equals("respoison"))
                                            {
                                                int first = 0;
                                                int second = 0;
                                                if (!(int.TryParse(det[1], out first) & int.TryParse(det[2], out second)))
                                                {
                                                    impact_added_ok = false;
                                                }
                                                else
                                                {
                                                    this.respoisonimpact_percentage = Random.Range(Mathf.Min(first, second), Mathf.Max(first, second) + 1);
                                                }
                                            }
                                            else
                                            {
                                                if (det[0].Equals("resmagic"))
                                                {
                                                    int first = 0;
                                                    int second = 0;
                                                    if (!(int.TryParse(det[1], out first) & int.TryParse(det[2], out second)))
                                                    {
                                                        impact_added_ok = false;
                                                    }
                                                    else
                                                    {
                                                        this.resmagicimpact_percentage = Random.Range(Mathf.Min(first, second), Mathf.Max(first, second) + 1);
                                                    }
                                                }
                                                else
                                                {
                                                    if (det[0].Equals("resdrain"))
                                                    {
                                                        int first = 0;
                                                        int second = 0;
                                                        if (!(int.TryParse(det[1], out first) & int.TryParse(det[2], out second)))
                                                        {
                                                            impact_added_ok = false;
                                                        }
                                                        else
                                                        {
                                                            this.resdrainimpact_percentage = Random.Range(Mathf.Min(first, second), Mathf.Max(first, second) + 1);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (det[0].Equals("resstone"))
                                                        {
                                                            int first = 0;
                                                            int second = 0;
                                                            if (!(int.TryParse(det[1], out first) & int.TryParse(det[2], out second)))
                                                            {
                                                                impact_added_ok = false;
                                                            }
                                                            else
                                                            {
                                                                this.resstoneimpact_percentage = Random.Range(Mathf.Min(first, second), Mathf.Max(first, second) + 1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (det[0].Equals("rescrit"))
                                                            {
                                                                int first = 0;
                                                                int second = 0;
                                                                if (!(int.TryParse(det[1], out first) & int.TryParse(det[2], out second)))
                                                                {
                                                                    impact_added_ok = false;
                                                                }
                                                                else
                                                                {
                                                                    this.rescritimpact_percentage = Random.Range(Mathf.Min(first, second), Mathf.Max(first, second) + 1);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (det[0].Equals("ressleep"))
                                                                {
                                                                    int first = 0;
                                                                    int second = 0;
                                                                    if (!(int.TryParse(det[1], out first) & int.TryParse(det[2], out second)))
                                                                    {
                                                                        impact_added_ok = false;
                                                                    }
                                                                    else
                                                                    {
                                                                        this.ressleepimpact_percentage = Random.Range(Mathf.Min(first, second), Mathf.Max(first, second) + 1);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Two spellings reach the same field; because they
                                                                    // are joined with ||, either string sets
                                                                    // resparalimpact_percentage.
                                                                    if (det[0].Equals("respara") || det[0].Equals("resparal"))
                                                                    {
                                                                        int first = 0;
                                                                        int second = 0;
                                                                        if (!(int.TryParse(det[1], out first) & int.TryParse(det[2], out second)))
                                                                        {
                                                                            impact_added_ok = false;
                                                                        }
                                                                        else
                                                                        {
                                                                            this.resparalimpact_percentage = Random.Range(Mathf.Min(first, second), Mathf.Max(first, second) + 1);
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // Writes undeadimpact_percentage only. It does not
                                                                        // touch the ongoing damage-versus-undead pair, which
                                                                        // the "ongundead" key sets.
                                                                        if (det[0].Equals("undead"))
                                                                        {
                                                                            int first = 0;
                                                                            int second = 0;
                                                                            if (!(int.TryParse(det[1], out first) & int.TryParse(det[2], out second)))
                                                                            {
                                                                                impact_added_ok = false;
                                                                            }
                                                                            else
                                                                            {
                                                                                this.undeadimpact_percentage = Random.Range(Mathf.Min(first, second), Mathf.Max(first, second) + 1);
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // Three keys share one field, so whichever of them
                                                                            // is used last in a series of calls decides the
                                                                            // stored value.
                                                                            if (det[0].Equals("AC") || det[0].Equals("armor") || det[0].Equals("physarmor"))
                                                                            {
                                                                                int first = 0;
                                                                                int second = 0;
                                                                                if (!(int.TryParse(det[1], out first) & int.TryParse(det[2], out second)))
                                                                                {
                                                                                    impact_added_ok = false;
                                                                                }
                                                                                else
                                                                                {
                                                                                    this.physarmorboost_absolute = Random.Range(Mathf.Min(first, second), Mathf.Max(first, second) + 1);
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                // Returns to the stored-range form used by
                                                                                // poisonboost: the two numbers are kept as min and
                                                                                // max, with no roll.
                                                                                if (det[0].Equals("ongfire") || det[0].Equals("ong_fire"))
                                                                                {
                                                                                    int first = 0;
                                                                                    int second = 0;
                                                                                    if (!(int.TryParse(det[1], out first) & int.TryParse(det[2], out second)))
                                                                                    {
                                                                                        impact_added_ok = false;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // Example: "ong_fire@6@2" stores min 2 and max 6.
                                                                                        this.ongoingfiredam_min = Mathf.Min(first, second);
                                                                                        this.ongoingfiredam_max = Mathf.Max(first, second);
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    // Same pair handling as ongfire, and both "ongmagic"
                                                                                    // and "ong_magic" are accepted.
                                                                                    if (det[0].Equals("ongmagic") || det[0].Equals("ong_magic"))
                                                                                    {
                                                                                        int first = 0;
                                                                                        int second = 0;
                                                                                        if (!(int.TryParse(det[1], out first) & int.TryParse(det[2], out second)))
                                                                                        {
                                                                                            impact_added_ok = false;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            this.ongoingmagicdam_min = Mathf.Min(first, second);
                                                                                            this.ongoingmagicdam_max = Mathf.Max(first, second);
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // This is the last known key; any key that reaches
                                                                                        // the else below is reported as invalid.
                                                                                        if (det[0].Equals("ongundead") || det[0].Equals("ong_undead"))
                                                                                        {
                                                                                            int first = 0;
                                                                                            int second = 0;
                                                                                            if (!(int.TryParse(det[1], out first) & int.TryParse(det[2], out second)))
                                                                                            {
                                                                                                impact_added_ok = false;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                this.ongoingdamversusundead_min = Mathf.Min(first, second);
                                                                                                this.ongoingdamversusundead_max = Mathf.Max(first, second);
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            // Logs only the key text. The numbers are not read
                                                                                            // on this path, so a string such as "foo", with no
                                                                                            // '@', reaches here without an index error.
                                                                                            UnityEngine.Debug.LogWarning("not a valid fightspell impact: " + det[0]);
                                                                                            // Unknown keys and bad numbers both end in a false
                                                                                            // result; only the unknown key also logs a warning.
                                                                                            impact_added_ok = false;
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // True only if a known key matched and both of its numbers parsed.
        return impact_added_ok;
    }
}
