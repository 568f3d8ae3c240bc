/// <summary>
/// Holds the settings for one damage application as public fields: target and actor ids, chance and
/// strength values for status effects, a min/max pair per damage kind, crit chance, undead boost,
/// and switches for particles, sounds and fight messages. The constructor sets every int to 0, so a
/// fresh instance has no damage range and every chance is zero until a caller fills in the fields
/// it needs. The particle switch and both sound switches start true, and the remaining three flags
/// start false. The fight-message verb starts as the text "NOT DEFINED". Nothing here orders or
/// checks the min/max pairs.
/// </summary>
public class damageparametersClass
{
    public int target_id;
    public int actor_id;
    public int stun_chance;
    public int stun_strength;
    public int paralyse_chance;
    public int paralyse_strength;
    public int cut_chance;
    public int stone_chance;
    public int lifesteal_percentage;
    public int dam_slice_min;
    public int dam_slice_max;
    public int dam_pierce_min;
    public int dam_pierce_max;
    public int dam_bludg_min;
    public int dam_bludg_max;
    public int dam_fire_min;
    public int dam_fire_max;
    public int dam_cold_min;
    public int dam_cold_max;
    public int cold_freeze;
    public int dam_elec_min;
    public int dam_elec_max;
    public int dam_magic_min;
    public int dam_magic_max;
    public int dam_poison_min;
    public int dam_poison_max;
    public int dam_drain_min;
    public int dam_drain_max;
    public int undead_boost;
    public bool particles_wanted_for_elemental_hit;
    public bool sound_wanted_for_elemental_hit;
    public bool sound_wanted_for_physical_hit;
    public int crit_chance;
    public string verb_for_fightmessage;
    public bool just_short_dam_message;
    public bool suppress_all_messages;
    public bool no_gradual_linefosight;
    public damageparametersClass()
    {
        this.target_id = 0;
        this.actor_id = 0;
        this.stun_chance = 0;
        this.stun_strength = 0;
        this.paralyse_chance = 0;
        this.paralyse_strength = 0;
        this.cut_chance = 0;
        this.stone_chance = 0;
        this.lifesteal_percentage = 0;
        this.dam_slice_min = 0;
        this.dam_slice_max = 0;
        this.dam_pierce_min = 0;
        this.dam_pierce_max = 0;
        this.dam_bludg_min = 0;
        this.dam_bludg_max = 0;
        this.dam_fire_min = 0;
        this.dam_fire_max = 0;
        this.dam_cold_min = 0;
        this.dam_cold_max = 0;
        this.cold_freeze = 0;
        this.dam_elec_min = 0;
        this.dam_elec_max = 0;
        this.dam_magic_min = 0;
        this.dam_magic_max = 0;
        this.dam_poison_min = 0;
        this.dam_poison_max = 0;
        this.dam_drain_min = 0;
        this.dam_drain_max = 0;
        this.undead_boost = 0;
        this.particles_wanted_for_elemental_hit = true;
        this.sound_wanted_for_elemental_hit = true;
        this.sound_wanted_for_physical_hit = true;
        this.crit_chance = 0;
        this.verb_for_fightmessage = "NOT DEFINED";
        this.just_short_dam_message = false;
        this.suppress_all_messages = false;
        this.no_gradual_linefosight = false;
    } 
}
