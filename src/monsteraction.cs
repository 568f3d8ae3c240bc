/*
 * Describes one monster action, with an inline default for every field and no constructor. new
 * monsteraction() therefore starts with type "undefined", a placeholder action text, zero
 * distances, chances and outputs, a recharge_needed and time cost of 100, and empty damages and
 * output_type lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class monsteraction
{
    public string type = "undefined";
    public int distance_to_any_enemy_min = 0;
    public int distance_to_any_enemy_max = 0;
    public string other_condition = "none";
    public int mana_required = 0;
    public int chance_if_possible = 0;
    public int timecost_relevant_to_basespeed = 100;
    public string actiontext = "An ill-defined monster does something undefined.";
    public int recharge_needed = 100;
    public int recharge_start_at_fightcommence_min = 0;
    public int recharge_start_at_fightcommence_max = 0;
    public string soundid = string.Empty;
    public int accuracy = 0;
    public List<string> damages = new List<string>();
    public bool lineofsightneeded = false;
    public bool playerimpactshown = false;
    public int dam_range_max = 0;
    public bool show_a_skull = false;
    public int output_min = 0;
    public int output_max = 0;
    public int output_id = 0;
    public List<string> output_type = new List<string>();
    public string target_condition_displaytext = string.Empty;
}
