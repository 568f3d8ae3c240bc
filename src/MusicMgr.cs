/*
 * Plays background music on two AudioSources and short effects on a rotating pool of AudioSources.
 * Starting function or fight music pauses the ambience player, and starting ambience stops the
 * function player, so after any play call at most one music player counts as playing. Each effect
 * goes to the pool player at next_to_use_soundplayer, which then advances and wraps at the smaller
 * of Soundplayers.Count and restriction_soundplayers, so a new effect replaces whatever that
 * player was playing. Volumes come from the 0–100 settings times a per-sound factor, divided by
 * 100.01. The name and itemslot lookup tables are null until initiate_my_stuff builds them, and
 * Start sets the music state to "nothing playing".
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class MusicMgr : MonoBehaviour 
{



    /// <summary>
    /// Ambience is paused rather than stopped, both when function or fight music starts and in
    /// stop_music.
    /// </summary>
    public AudioSource AudioPlayer_mapambience;
    public AudioSource AudioPlayer_functions_and_menus;

    public List<AudioClip> MusicPieces_ambience;
    /// <summary>
    /// play_fight_music always plays index 1 of this list, so index 1 is the fight track.
    /// </summary>
    public List<AudioClip> MusicPieces_functions_and_menues;
    /// <summary>
    /// These flags track which music player is audible; the play methods read them to skip, resume
    /// or restart a track.
    /// </summary>
    bool ambience_playing, function_playing;
    /// <summary>
    /// The ambience index stays set after a pause, which lets play_ambience_music unpause the same
    /// track instead of restarting it; -1 means no track has been started.
    /// </summary>
    int ambience_musicplayed;
    int function_musicplayed;


    /// <summary>
    /// Effect players are reused in turn; only the first min(Count, restriction_soundplayers)
    /// entries are ever used.
    /// </summary>
    public List<AudioSource> Soundplayers;
    public AudioSource GameOver_Soundplayer;
    int next_to_use_soundplayer;
    public int restriction_soundplayers;

    public List<AudioClip> Sounds;

    /// <summary>
    /// Maps sound names to indexes into Sounds; filled in initiate_my_stuff and read by the
    /// play_*_sound(string) methods.
    /// </summary>
    public Dictionary<string, int> sounds_index_for_name;

    public AudioClip FailSound;
    public List<AudioClip> MissSounds;
    public List<AudioClip> PhysHitSounds;
    public AudioClip CashSound;
    public AudioClip UIBeepSound;
    public AudioClip TurnPageSound;
    public AudioClip FanfareSound;
    public AudioClip HmmSound;
    public AudioClip LevelUpSound;
    public AudioClip EncounterSound;

    /// <summary>
    /// Maps an inventory slot number to a Sounds index, built by init_itemslot_indexes.
    /// </summary>
    Dictionary <int, int> soundindex_for_itemslot;

    /// <summary>
    /// Both volumes are treated as percentages: a value of 100 gives a factor of 100/100.01, about
    /// 0.9999.
    /// </summary>
    int musicvolume;
    int soundvolume;

    int fightmusicfactor;  // param, external from setting menu

    /// <summary>
    /// Stores the per-track level so that change_musicvolume_to can recompute a player's volume
    /// without knowing which clip is loaded.
    /// </summary>
    float underlying_music_adjustmentlevel_function;
    float underlying_music_adjustmentlevel_ambience;


    public void change_musicvolume_to (int newvolume, bool reset_current_music_playing)
    {
        
        musicvolume = 0 + newvolume;

        // When false, the new volume is only stored and takes effect at the next play call that
        // sets a music volume.
        if (reset_current_music_playing)
        {
            
            if (function_playing)
            {
                // Example: a level of 1.0 with musicvolume 50 gives 1.0 * 50 / 100.01, about 0.5.
                AudioPlayer_functions_and_menus.volume = underlying_music_adjustmentlevel_function * musicvolume / 100.01f;
            }

            if (ambience_playing)
            {
                AudioPlayer_mapambience.volume = underlying_music_adjustmentlevel_ambience * musicvolume / 100.01f;
            }

        }


    }


    public void change_fightmusicfactor_to (int newone)
    {
        bool I_am_true = true;
        // The factor is always stored; it is applied at once only when index 1 is the current
        // function track, otherwise at the next play_fight_music.
        fightmusicfactor = 0 + newone;

        // immediately set the volume if fight music is currently playing
        if ( (function_playing == I_am_true) && (function_musicplayed == 1) )
        {
            // Example: fightmusicfactor 50 gives (0.001 + 50) / 100.001, about 0.5; with
            // musicvolume 80 the player volume becomes about 0.5 * 80 / 100.01, about 0.4.
            underlying_music_adjustmentlevel_function = (0.001f + fightmusicfactor) / 100.001f;
            AudioPlayer_functions_and_menus.volume = underlying_music_adjustmentlevel_function * musicvolume / 100.01f;
        }


    }
    
    /// <summary>
    /// Only the pool players are stopped; the game-over player and both music players keep playing.
    /// </summary>
    public void stop_all_sounds ()
    {
        for (int i=0; i<Soundplayers.Count; i++)
        {
            Soundplayers[i].Stop();
        }
    }


    public void change_soundvolume_to (int newvolume)
    {
        soundvolume = 0 + newvolume;
        
    }

    /// <summary>
    /// Function music is stopped and its index reset to -1. Ambience is only paused, but a later
    /// play_ambience_music restarts its clip from the beginning, because it resumes only while
    /// function_playing is true.
    /// </summary>
    public void stop_music(){

        if (function_playing)
        {
            AudioPlayer_functions_and_menus.Stop();
            function_musicplayed = -1;
            function_playing = false;
        }

        if (ambience_playing)
        {
            AudioPlayer_mapambience.Pause();
            ambience_playing = false;
        }
    }



    //#############################################################
   // SPECIAL EFFECTS
    // use of sound players
    // sound volume control

    public void play_inv_sound_for_itemslot (int itemslot)
    {
        // 19 is the fallback index, used with a warning when the slot has no entry.
        int sound_index = 19;
        
        if (soundindex_for_itemslot.ContainsKey (itemslot))
        {
            sound_index= soundindex_for_itemslot[itemslot];
        }
        else
        {
            Debug.LogWarning ("invalid itemslot for sound check: "+itemslot);
        }


        Soundplayers[next_to_use_soundplayer].clip = Sounds[sound_index];
        
        // Scales by 0.85: soundvolume 100 gives about 0.85.
        Soundplayers[next_to_use_soundplayer].volume = 0.85f * soundvolume / 100.01f;
        Soundplayers[next_to_use_soundplayer].Play(); 

        next_to_use_soundplayer ++;
        // Wrap example: with 8 players and restriction 4 the index runs 0, 1, 2, 3, 0. With
        // restriction 0 or below it returns to 0 after every call, so player 0 does all the work.
        if (Mathf.Min (Soundplayers.Count, restriction_soundplayers) <= next_to_use_soundplayer) 
        { 
            next_to_use_soundplayer = 0; 
        }
    }


    public void play_discovery_sound ()
    {
        
        // Index 5 is the slot named "discovery" in the name table.
        Soundplayers[next_to_use_soundplayer].clip = Sounds[5];  
        
        Soundplayers[next_to_use_soundplayer].volume = 0.45f * soundvolume / 100.01f;
        Soundplayers[next_to_use_soundplayer].Play(); 

        next_to_use_soundplayer ++;
        if (Mathf.Min (Soundplayers.Count, restriction_soundplayers) <= next_to_use_soundplayer) 
        { 
            next_to_use_soundplayer = 0; 
        }
    }

    public void play_door_sound ()
    {

        // Index 7 is the slot named "door" in the name table.
        Soundplayers[next_to_use_soundplayer].clip = Sounds[7];

        Soundplayers[next_to_use_soundplayer].volume = 0.55f * soundvolume / 100.01f;
        Soundplayers[next_to_use_soundplayer].Play();

        next_to_use_soundplayer ++;
        if (Mathf.Min (Soundplayers.Count, restriction_soundplayers) <= next_to_use_soundplayer) 
        { 
            next_to_use_soundplayer = 0; 
        }

    }


 
     public void play_gold_sound ()
    {

        // Uses a dedicated clip field rather than the Sounds list, so it does not depend on the
        // name table.
        Soundplayers[next_to_use_soundplayer].clip = CashSound;

        Soundplayers[next_to_use_soundplayer].volume = 0.7f * soundvolume / 100.01f;
        Soundplayers[next_to_use_soundplayer].Play();

        next_to_use_soundplayer ++;
        if (Mathf.Min (Soundplayers.Count, restriction_soundplayers) <= next_to_use_soundplayer) 
        { 
            next_to_use_soundplayer = 0; 
        }

    }

     public void play_levelup_sound ()
    {

        Soundplayers[next_to_use_soundplayer].clip = LevelUpSound;

        Soundplayers[next_to_use_soundplayer].volume = 0.75f * soundvolume / 100.01f;
        Soundplayers[next_to_use_soundplayer].Play();

        next_to_use_soundplayer ++;
        if (Mathf.Min (Soundplayers.Count, restriction_soundplayers) <= next_to_use_soundplayer) 
        { 
            next_to_use_soundplayer = 0; 
        }

    }

 
    public void play_hmm_sound ()
    {

        Soundplayers[next_to_use_soundplayer].clip = HmmSound;

        // Unlike the other effects, this one is capped and divided by 100. Examples: soundvolume
        // 50 gives 65/100 = 0.65; soundvolume 80 gives min(100, 104)/100 = 1.0.
        Soundplayers[next_to_use_soundplayer].volume = (Mathf.Min (100f, 1.3f * soundvolume)) / 100f;
        Soundplayers[next_to_use_soundplayer].Play();

        next_to_use_soundplayer ++;
        if (Mathf.Min (Soundplayers.Count, restriction_soundplayers) <= next_to_use_soundplayer) 
        { 
            next_to_use_soundplayer = 0; 
        }

    }
    
     public void play_encounter_sound ()
    {

        Soundplayers[next_to_use_soundplayer].clip = EncounterSound;

        // 0.25 is one of the quietest effect factors; soundvolume 100 gives about 0.25.
        Soundplayers[next_to_use_soundplayer].volume = 0.25f * soundvolume / 100.01f;
        Soundplayers[next_to_use_soundplayer].Play();

        next_to_use_soundplayer ++;
        if (Mathf.Min (Soundplayers.Count, restriction_soundplayers) <= next_to_use_soundplayer) 
        { 
            next_to_use_soundplayer = 0; 
        }

    }

   public void play_fanfare_sound ()
    {

        Soundplayers[next_to_use_soundplayer].clip = FanfareSound;

        Soundplayers[next_to_use_soundplayer].volume = 0.45f * soundvolume / 100.01f;
        Soundplayers[next_to_use_soundplayer].Play();

        next_to_use_soundplayer ++;
        if (Mathf.Min (Soundplayers.Count, restriction_soundplayers) <= next_to_use_soundplayer) 
        { 
            next_to_use_soundplayer = 0; 
        }

    }
   
    public void play_turnpage_sound ()
    {

        Soundplayers[next_to_use_soundplayer].clip = TurnPageSound;

        // With soundvolume 100 this gives about 0.2.
        float factor = 0.2f * soundvolume / 100.01f;

        Soundplayers[next_to_use_soundplayer].volume = factor;
        Soundplayers[next_to_use_soundplayer].Play();

        next_to_use_soundplayer ++;
        if (Mathf.Min (Soundplayers.Count, restriction_soundplayers) <= next_to_use_soundplayer) 
        { 
            next_to_use_soundplayer = 0; 
        }

    }

    /// <summary>
    /// Uses its own player outside the rotation, so pooled effects never replace this clip and
    /// stop_all_sounds leaves it playing.
    /// </summary>
    public void play_gameover_sound ()
    {

        // Index 37 is the slot named "game over" in the name table.
        GameOver_Soundplayer.clip = Sounds[37];

        GameOver_Soundplayer.volume = 0.5f * soundvolume / 100.01f;
        GameOver_Soundplayer.Play();

    }

    public void stop_gameover_sound ()
    {
        // Calling this is the only way shown to end the game-over clip early.
        GameOver_Soundplayer.Stop();
    }

    public void play_lightning_sound ()
    {

        // Index 11 is the slot named "lightning" in the name table.
        Soundplayers[next_to_use_soundplayer].clip = Sounds[11];

        Soundplayers[next_to_use_soundplayer].volume = 0.7f * soundvolume / 100.01f;
        Soundplayers[next_to_use_soundplayer].Play();

        next_to_use_soundplayer ++;
        if (Mathf.Min (Soundplayers.Count, restriction_soundplayers) <= next_to_use_soundplayer) 
        { 
            next_to_use_soundplayer = 0; 
        }

    }

    public void play_UIbeep_sound ()
    {

        Soundplayers[next_to_use_soundplayer].clip = UIBeepSound;

        Soundplayers[next_to_use_soundplayer].volume = 0.45f * soundvolume / 100.01f;
        Soundplayers[next_to_use_soundplayer].Play();

        next_to_use_soundplayer ++;
        if (Mathf.Min (Soundplayers.Count, restriction_soundplayers) <= next_to_use_soundplayer) 
        { 
            next_to_use_soundplayer = 0; 
        }

    }


    // use of music players
    // music volume control
    public void play_ambience_music (int index)
    {
        bool I_am_true = true;

        // Indexes at or above the list count are rejected with a warning.
        if (MusicPieces_ambience.Count > index)
        {   // check if requested music is already playing
            // Does nothing when this index is already the audible ambience and no function music
            // is playing.
            if (!((ambience_musicplayed == index) && (ambience_playing == I_am_true) && (!function_playing)))
            {
                // This resume path applies only when function or fight music paused this same
                // index. Example: ambience 2 plays, fight music pauses it, then
                // play_ambience_music(2) unpauses it at its old position.
                if ( (function_playing==I_am_true) && (ambience_musicplayed == index) )
                {   // resume paused music
                    AudioPlayer_mapambience.UnPause();
                    // The volume is refreshed because musicvolume may have changed while the track
                    // was paused.
                    AudioPlayer_mapambience.volume = underlying_music_adjustmentlevel_ambience * musicvolume / 100.01f;

                    ambience_playing = true;
                }
                else
                {   // start new music

                    // Any other case starts the clip from the beginning at level 1.0, including
                    // the same index after stop_music.
                    AudioPlayer_mapambience.clip = MusicPieces_ambience[index];
                    underlying_music_adjustmentlevel_ambience = 1.0f;
                    AudioPlayer_mapambience.volume = underlying_music_adjustmentlevel_ambience * musicvolume / 100.01f;
                    AudioPlayer_mapambience.Play();
                    ambience_musicplayed = 0+ index;

                    ambience_playing = true;
                }

                // The function player is stopped, not paused, and its index is cleared, so that
                // music restarts from the beginning next time.
                if (function_playing)
                {
                    AudioPlayer_functions_and_menus.Stop();
                    function_musicplayed = -1;
                    function_playing = false;
                }
            }
        }else
        {
            Debug.LogWarning ("requesting invalid music index: "+index);
        }
    }


    public void play_fight_music ()
    {
        
        bool I_am_true = true;
        // special adjustable index 1

        // only when fight music can play
        if (MusicPieces_functions_and_menues.Count > 1)
        {   // check if requested music is already playing
            // Skips only when the fight track is already the audible one; otherwise the clip
            // always restarts from the start.
            if (!((function_musicplayed == 1) && (function_playing == I_am_true) && (!ambience_playing)))
            {   
                // immediately stop ambient music
                if (ambience_playing)
                {
                    AudioPlayer_mapambience.Pause();
                    ambience_playing = false;
                }

                // adjust the volume by the fight music factor
                AudioPlayer_functions_and_menus.clip = MusicPieces_functions_and_menues[1];
                // The level is recomputed from the current fightmusicfactor each time fight music
                // starts.
                underlying_music_adjustmentlevel_function = (0.001f + fightmusicfactor) / 100.001f;
                AudioPlayer_functions_and_menus.volume = underlying_music_adjustmentlevel_function * musicvolume / 100.01f;
                AudioPlayer_functions_and_menus.Play();
                function_musicplayed = 1;
                
                function_playing = true;
            }
        }else
        {
            // Reached when the function list holds fewer than two clips, so there is no index 1.
            Debug.LogError ("unable to use music index 1 for fight music");
        }
    }


    /// <summary>
    /// adj_factor scales only this starting volume. The stored level is set to 1.0, so a later
    /// change_musicvolume_to with reset recomputes the volume without adj_factor. Example:
    /// adj_factor 0.5 with musicvolume 100 gives about 0.5.
    /// </summary>
    public void play_function_music (int index, float adj_factor)
    {
        bool I_am_true = true;

        if (MusicPieces_functions_and_menues.Count > index)
        {   // check if requested music is already playing
            // Skips when the same index is already audible; playing index 1 here also makes
            // change_fightmusicfactor_to treat it as fight music.
            if (!((function_musicplayed == index) && (function_playing == I_am_true) && (!ambience_playing)))
            {
                if (ambience_playing)
                {
                    AudioPlayer_mapambience.Pause();
                    ambience_playing = false; 
                }

                AudioPlayer_functions_and_menus.clip = MusicPieces_functions_and_menues[index];
                underlying_music_adjustmentlevel_function = 1.0f;
                AudioPlayer_functions_and_menus.volume = underlying_music_adjustmentlevel_function * adj_factor * musicvolume / 100.01f;
                AudioPlayer_functions_and_menus.Play();
                function_musicplayed = 0 + index;
                function_playing = true;
            }
        }else{
            Debug.LogWarning ("requesting invalid music index: "+index);
        }


    }


    /// <summary>
    /// Plays with factor 1.0 and is shared by all the name-based play methods.
    /// </summary>
    void play_sound (int index)
    {
        Soundplayers[next_to_use_soundplayer].clip = Sounds[index];
        Soundplayers[next_to_use_soundplayer].volume = 1.0f * soundvolume / 100.01f;
        Soundplayers[next_to_use_soundplayer].Play();

        next_to_use_soundplayer ++;
        if (Mathf.Min (Soundplayers.Count, restriction_soundplayers) <= next_to_use_soundplayer) { next_to_use_soundplayer = 0; }
    }


    public void play_nice_effect ()
    {

        Soundplayers[next_to_use_soundplayer].clip = Sounds[3];
        // The 1.6 factor makes the value go above 1.0 once soundvolume passes 62: 1.6 * 63 /
        // 100.01 is about 1.008.
        Soundplayers[next_to_use_soundplayer].volume = 1.6f * soundvolume / 100.01f;
        Soundplayers[next_to_use_soundplayer].Play();

        next_to_use_soundplayer ++;
        if (Mathf.Min (Soundplayers.Count, restriction_soundplayers) <= next_to_use_soundplayer) { next_to_use_soundplayer = 0; }
    }

    public void play_fail_sound ()
    {

        Soundplayers[next_to_use_soundplayer].clip = FailSound;
        Soundplayers[next_to_use_soundplayer].volume = 1.6f * soundvolume / 100.01f;
        Soundplayers[next_to_use_soundplayer].Play();

        next_to_use_soundplayer ++;
        if (Mathf.Min (Soundplayers.Count, restriction_soundplayers) <= next_to_use_soundplayer) { next_to_use_soundplayer = 0; }
    }

    
    public void play_miss_sound ()
    {

        // The int overload of Random.Range excludes its upper bound, so any clip from 0 to Count-1
        // can be picked; the list must hold at least one clip.
        Soundplayers[next_to_use_soundplayer].clip = MissSounds[UnityEngine.Random.Range (0, MissSounds.Count)];
        Soundplayers[next_to_use_soundplayer].volume = 1.0f * soundvolume / 100.01f;
        Soundplayers[next_to_use_soundplayer].Play();

        next_to_use_soundplayer ++;
        if (Mathf.Min (Soundplayers.Count, restriction_soundplayers) <= next_to_use_soundplayer) 
        { 
            next_to_use_soundplayer = 0; 
        }
    }

    public void play_physical_hit_sound ()
    {

        // Also used as the fallback for unknown fight sound names.
        Soundplayers[next_to_use_soundplayer].clip = PhysHitSounds[UnityEngine.Random.Range (0, PhysHitSounds.Count)];
        Soundplayers[next_to_use_soundplayer].volume = 0.75f * soundvolume / 100.01f;
        Soundplayers[next_to_use_soundplayer].Play();

        next_to_use_soundplayer ++;
        if (Mathf.Min (Soundplayers.Count, restriction_soundplayers) <= next_to_use_soundplayer) 
        { 
            next_to_use_soundplayer = 0; 
        }

    }



    /// <summary>
    /// Looks the name up in sounds_index_for_name and logs a warning on a miss before playing a
    /// fallback.
    /// </summary>
    public void play_inventory_sound (string soundname)
    {
        if (sounds_index_for_name.ContainsKey (soundname))
        {
            play_sound (sounds_index_for_name[soundname] );
        }
        else
        {
            Debug.LogWarning ("requesting invalid inventory sound: "+soundname);
            play_sound (sounds_index_for_name["clunk"] );
        }
    }


    public void play_fight_sound (string soundname)
    {
        if (sounds_index_for_name.ContainsKey (soundname))
        {
            play_sound (sounds_index_for_name[soundname] );
        }
        else
        {
            Debug.LogWarning ("requesting invalid fight sound: "+soundname);
            // An unknown fight sound falls back to a random physical-hit clip instead of a named
            // slot.
            play_physical_hit_sound();
        }
    }

    public void play_spell_sound (string soundname)
    {
        if (sounds_index_for_name.ContainsKey (soundname))
        {
            play_sound (sounds_index_for_name[soundname] );
        }
        else
        {
            Debug.LogWarning ("requesting invalid spell sound: "+soundname);
            // The spell fallback is "blessing", index 9.
            play_sound (sounds_index_for_name["blessing"] );
        }
    }

    public void play_world_sound (string soundname)
    {
        if (sounds_index_for_name.ContainsKey (soundname))
        {
            play_sound (sounds_index_for_name[soundname] );
        }
        else
        {
            Debug.LogWarning ("requesting invalid world sound: "+soundname);
            // The world fallback is "step", index 0.
            play_sound (sounds_index_for_name["step"] );
        }
    }




    /// <summary>
    /// The values 18, 19 and 20 match "wear leather", "wear metal" and "wear jewelry" in the name
    /// table. Slots 0 to 11 are filled; any other slot uses the fallback in
    /// play_inv_sound_for_itemslot.
    /// </summary>
    void init_itemslot_indexes ()
    {
        soundindex_for_itemslot = new Dictionary <int,int>();

        soundindex_for_itemslot [0 ] = 20;      //  head
        soundindex_for_itemslot [1 ] = 19;      //  body, wear metal
        soundindex_for_itemslot [2 ] = 18;      //  legs, wear leather
            
            
        soundindex_for_itemslot [3 ] = 19;      //  legs plus body, wear metal
        soundindex_for_itemslot [4 ] = 19;      //  ceiling cover, wear metal
        soundindex_for_itemslot [5 ] = 19;      //  shield  , wear metal
            
        soundindex_for_itemslot [6 ] = 20;      //  cirlet, wear jewelry
        soundindex_for_itemslot [7 ] = 18;      //  armlet, wear leather
        soundindex_for_itemslot [8 ] = 18;      //  footwear, wear leather
            
        soundindex_for_itemslot [9 ] = 20;      //  pendant  , wear jewelry
        soundindex_for_itemslot [10 ] = 18;     //  armor on arm, wear leather
        soundindex_for_itemslot [11 ] = 20;     //  ring,  wear jewelry
            

    }


    /// <summary>
    /// Must run before any itemslot or name-based sound call, because both lookup tables are
    /// created here. It also rewinds the pool index and resets both music levels to 1.0, but leaves
    /// the music flags to Start.
    /// </summary>
    public void initiate_my_stuff ()
    {

        init_itemslot_indexes();


        next_to_use_soundplayer = 0;

        underlying_music_adjustmentlevel_ambience = 1.0f;
        underlying_music_adjustmentlevel_function = 1.0f;


        sounds_index_for_name = new Dictionary <string, int>();

        sounds_index_for_name["step"]= 0; 
        sounds_index_for_name["insect"]= 1; 
        sounds_index_for_name["bow"]= 2; 
        sounds_index_for_name["nice effect"]= 3; 
        sounds_index_for_name["stomp"]= 4; 
        sounds_index_for_name["discovery"]= 5;  
        sounds_index_for_name["unlock"]= 6; 
        sounds_index_for_name["door"]= 7; 
        sounds_index_for_name["playerdeath"]= 8; 
        sounds_index_for_name["blessing"]= 9; 
        sounds_index_for_name["missile"]= 10; 
        sounds_index_for_name["lightning"]= 11; 
        sounds_index_for_name["fire"]= 12; 
        sounds_index_for_name["freeze"]= 13; 
        sounds_index_for_name["rat spell"]= 14; 
        sounds_index_for_name["rat squeak"]= 15; 
        sounds_index_for_name["animal growl"]= 16; 
        sounds_index_for_name["dragon growl DEEP"]= 17; 
        sounds_index_for_name["wear leather"]= 18; 
        sounds_index_for_name["wear metal"]= 19; 
        sounds_index_for_name["wear jewelry"]= 20; 
        sounds_index_for_name["teleport"]= 21; 
        sounds_index_for_name["undead spell"]= 22; 
        sounds_index_for_name["undead growl"]= 23; 
        sounds_index_for_name["spit"]= 24; 
        sounds_index_for_name["snarl"]= 25; 
        sounds_index_for_name["dragon growl"]= 26; 
        sounds_index_for_name["ghost shout"]= 27; 
        sounds_index_for_name["splash"]= 28; 
        sounds_index_for_name["ogre"]= 29; 
        sounds_index_for_name["zombie"]= 30; 
        sounds_index_for_name["ghost curse"]= 31; 
        sounds_index_for_name["bowhit"]= 32; 
        sounds_index_for_name["earthquake"]= 33; 
        sounds_index_for_name["magicdam"]= 34; 
        sounds_index_for_name["swirl"]= 35; 
        sounds_index_for_name["explode"]= 36; 
        sounds_index_for_name["game over"]= 37; 
        sounds_index_for_name["impact"]= 38; 
        sounds_index_for_name["summoning"]= 39;



        // Reports each name whose index is beyond the end of Sounds. Entries are only logged, not
        // removed.
        foreach (KeyValuePair<string, int> entry in sounds_index_for_name)
        {
            if (entry.Value >= Sounds.Count)
            {
                Debug.LogError ("sound "+entry.Key+" points to invalid Sounds index: "+entry.Value);
            }
        }

    }



	// Use this for initialization
	void Start () 
    {
        // -1 marks that no music has been started yet; together with the false flags, the first
        // play call for any index starts its clip fresh.
        ambience_musicplayed = -1;
        function_musicplayed = -1;
        ambience_playing = false;
        function_playing = false;
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}




}
