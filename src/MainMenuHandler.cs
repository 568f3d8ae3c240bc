/*
 * Runs the main menu's slot screens: it shows saved games three slots per page, starts a new game
 * or loads one, and backs up or restores the selected slot in one of four backup slots. Button
 * handlers change which panels are visible and use waiting_for_confirmation to block other clicks
 * while a confirm panel is open. Heavy work (loading, the default party, backup, restore) is not
 * run inside the click handler. The handler shows the loading popup and stores an instruction
 * string with a trigger time. Update then runs that instruction once in a later frame.
 * initiate_my_stuff fills the component references and backup labels, and Start groups the
 * per-member lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using SpriteTile;

public class MainMenuHandler : ManagersThatResizeStuff {

	public GameObject DM;
	public GameObject Scene_Manager;




	[HideInInspector]
	ImageReferencer pic_ref;
	[HideInInspector]
	NameReferencer name_ref;
	[HideInInspector]
	MapData map_ref;
	[HideInInspector]
	MusicMgr Music_mgr;
	[HideInInspector]
	PopupManager Popup_mgr;



	public GameObject GameslotchoiceBackBtn;

	public GameObject MainmenuPanel;
	public GameObject PickGameslotPanel;
	public GameObject GameslotPlusBtn;
	public GameObject GameslotMinusBtn;

	public GameObject ConfirmPanel;
	public GameObject ConfirmOverwritePanel;
	public GameObject ConfirmDefaultPanel;
	public GameObject ConfirmCinematicsPanel;

	public GameObject BackupRestorePanel;
	public GameObject BackupRestoreConfirmPanel;
	public GameObject BackupRestoreConfirmText;
	/// <summary>
	/// Maps backup slot index 0..3 to the letters A..D used in labels and prompts; filled in
	/// initiate_my_stuff, so any index outside 0..3 throws.
	/// </summary>
	Dictionary<int,string> label_characters;
	public GameObject SavegameAlreadyThereText;
	public GameObject SavegameFreeText;
	public GameObject BackupnameField;
	public List<GameObject> Backupnamelabels;
	public List<GameObject> BackupSlotRestoreBtns;

	public GameObject LoadingPopupPanel;
	public GameObject LoadingText_LoadingPopupPanel;
	public GameObject ProcessingText_LoadingPopupPanel;

	/// <summary>
	/// Together with sequencetrigger and sequence_instructions this forms a one-shot deferred
	/// command: Update runs the instruction once Time.time passes the trigger, then clears the
	/// flag.
	/// </summary>
	public bool going_through_timed_sequence;
	float sequencetrigger;
	string sequence_instructions;

	public List<GameObject> gameslotbuttons;
	public List<GameObject> gameslotbuttontexts;
	public List<GameObject> gameslotlocationtexts;

	public List<GameObject> backuprestorebuttons;

	/// <summary>
	/// Indexed as [party member 0..5][on-screen slot 0..2], built in Start from the six per-member
	/// inspector lists.
	/// </summary>
	List<List<GameObject>> gameslot_playerpics;
	List<List<GameObject>> gameslot_playertexts;
	public List<GameObject> gameslot_player0_pics;
	public List<GameObject> gameslot_player0_texts;
	public List<GameObject> gameslot_player1_pics;
	public List<GameObject> gameslot_player1_texts;
	public List<GameObject> gameslot_player2_pics;
	public List<GameObject> gameslot_player2_texts;
	public List<GameObject> gameslot_player3_pics;
	public List<GameObject> gameslot_player3_texts;
	public List<GameObject> gameslot_player4_pics;
	public List<GameObject> gameslot_player4_texts;
	public List<GameObject> gameslot_player5_pics;
	public List<GameObject> gameslot_player5_texts;

	public List<GameObject> to_be_sized_medium_buttons;
	public List<GameObject> to_be_sized_big_buttons;

	/// <summary>
	/// Absolute savegame number of the top visible slot; the plus and minus buttons keep it at 0, 3
	/// or 6, so slots 0..8 are reachable.
	/// </summary>
	int firstgameslotshowing;
	/// <summary>
	/// "" until a menu button is clicked, then "load" or "new"; decides what a slot click and page
	/// change do.
	/// </summary>
	string gameslotmodus;
	bool pickgameslotpanelsized;
	bool waiting_for_confirmation;

	string backup_restore_confirm_action;
	string backup_name;

	/// <summary>
	/// Fills on-screen slot `slot` with the preview of `savegame`: map display name, then each of
	/// six members' class picture and a "name\nLevel N classname" text. The Int2 class id passes
	/// both parts to the picture lookup and only x to the class name lookup.
	/// </summary>
	void show_gameslot_party(int slot, int savegame) {
		for (int a=0; a<6; a++) {
			gameslotlocationtexts[slot].GetComponent<Text>().text = "Location: "+map_ref.map_data[DM.GetComponent<SaveLoadScript>().preview_mapid_for_savegame(savegame)].mapdisplayname;
			gameslot_playerpics[a][slot].SetActive(true);
			Int2 classid = DM.GetComponent<SaveLoadScript>().preview_classid_for_player(savegame,a);
			gameslot_playerpics[a][slot].GetComponent<Image>().sprite = pic_ref.give_playerclass_pic(classid.x,classid.y);
			gameslot_playertexts[a][slot].GetComponent<Text>().text = ""+DM.GetComponent<SaveLoadScript>().preview_name_of_player(savegame,a)+"\nLevel "+DM.GetComponent<SaveLoadScript>().preview_classlevel_for_player(savegame,a)+" "+name_ref.give_classname(classid.x);
		}
	}

	void Start () {
		firstgameslotshowing = 0;
		gameslotmodus = "";
		pickgameslotpanelsized = false;
		waiting_for_confirmation = false;

		gameslot_playerpics = new List<List<GameObject>>();
		gameslot_playerpics.Add(gameslot_player0_pics);
		gameslot_playerpics.Add(gameslot_player1_pics);
		gameslot_playerpics.Add(gameslot_player2_pics);
		gameslot_playerpics.Add(gameslot_player3_pics);
		gameslot_playerpics.Add(gameslot_player4_pics);
		gameslot_playerpics.Add(gameslot_player5_pics);

		gameslot_playertexts = new List<List<GameObject>>();
		gameslot_playertexts.Add(gameslot_player0_texts);
		gameslot_playertexts.Add(gameslot_player1_texts);
		gameslot_playertexts.Add(gameslot_player2_texts);
		gameslot_playertexts.Add(gameslot_player3_texts);
		gameslot_playertexts.Add(gameslot_player4_texts);
		gameslot_playertexts.Add(gameslot_player5_texts);
	}

	/// <summary>
	/// The resizing runs only on the first call, guarded by pickgameslotpanelsized, so repeated
	/// visits to the slot picker do not resize the panels again.
	/// </summary>
	void check_pickgameslot_size () {
		if (!pickgameslotpanelsized) {
			pickgameslotpanelsized = true;
			// 3 savegame buttons, each 6 partypics
			makeRectfit32(PickGameslotPanel,6);
			makeRectfit32(ConfirmOverwritePanel,6);
			makeRectfit32(ConfirmDefaultPanel,6);
			makeRectfit32(ConfirmCinematicsPanel,6);
			makeRectfit32(ConfirmPanel,6);
			makeRectfit32(BackupRestorePanel,6);
			makeRectfit32(BackupRestoreConfirmPanel,6);
		}
	}

	/// <summary>
	/// Resets to the bare main menu, hiding every sub-panel and the popup and clearing
	/// waiting_for_confirmation. It also switches the popup back to its "loading" text for the next
	/// use.
	/// </summary>
	public void return_to_mainmenu () {
		ProcessingText_LoadingPopupPanel.SetActive(false);
		LoadingText_LoadingPopupPanel.SetActive(true);
		MainmenuPanel.SetActive(true);
		ConfirmOverwritePanel.SetActive(false);
		ConfirmDefaultPanel.SetActive(false);
		ConfirmCinematicsPanel.SetActive(false);
		ConfirmPanel.SetActive(false);
		waiting_for_confirmation = false;
		PickGameslotPanel.SetActive(false);
		BackupRestorePanel.SetActive(false);
		BackupRestoreConfirmPanel.SetActive(false);
		GameslotchoiceBackBtn.SetActive(false);
		LoadingPopupPanel.SetActive(false);
	}

	void show_gameslots () {
		MainmenuPanel.SetActive(false);
		PickGameslotPanel.SetActive(true);

		BackupRestorePanel.SetActive(false);
		BackupRestoreConfirmPanel.SetActive(false);
		
		GameslotchoiceBackBtn.SetActive(true);

		check_pickgameslot_size();
	}

	// is on LOAD GAME button
	public void LOADGAME_MenuBtn_clicked () {
		if (!waiting_for_confirmation) {
			Music_mgr.play_turnpage_sound();
			show_gameslots();
			gameslotmodus="load";
			int last_slot_used = DM.GetComponent<SaveLoadScript>().tell_me_last_slot_used();
			firstgameslotshowing = Mathf.Max(0,Mathf.Min(6,(last_slot_used/3)*3));
			show_gameslots_for_loading();
		}
	}

	/// <summary>
	/// The plus button shows only below page 6 and the minus button only above page 0, which keeps
	/// paging inside 0..6. Occupied slots get a LOAD GAME button and the party preview. Free slots
	/// hide the button, show "SLOT #n FREE" and clear all six member pictures and texts.
	/// </summary>
	void show_gameslots_for_loading () {
		if (firstgameslotshowing<6) {
			GameslotPlusBtn.SetActive(true);
		} else {
			GameslotPlusBtn.SetActive(false);
		}
		if (firstgameslotshowing>2) {
			GameslotMinusBtn.SetActive(true);
		} else {
			GameslotMinusBtn.SetActive(false);
		}
		for (int a=0; a<3; a++) {
			int savegame = firstgameslotshowing+a;
			bool savegamethere = DM.GetComponent<SaveLoadScript>().is_there_a_savegamefile(savegame);
			if (savegamethere) {
				gameslotbuttons[a].SetActive(true);
				gameslotbuttontexts[a].GetComponent<Text>().text = "LOAD GAME";

				show_gameslot_party(a,savegame);

			} else {
				gameslotbuttons[a].SetActive(false);
				gameslotlocationtexts[a].GetComponent<Text>().text = "SLOT #"+savegame+" FREE";
				for (int b=0; b<6; b++) {
					gameslot_playerpics[b][a].SetActive(false);
					gameslot_playertexts[b][a].GetComponent<Text>().text = "";
				}
			}
		}
	}

	// is on NEW GAME button
	public void NEWGAME_MenuBtn_clicked() {
		if (!waiting_for_confirmation) {
			Music_mgr.play_turnpage_sound();
			show_gameslots();
			gameslotmodus="new";
			int first_free_slot = DM.GetComponent<SaveLoadScript>().tell_me_first_free_slot();
			firstgameslotshowing = Mathf.Max(0,Mathf.Min(6,(first_free_slot/3)*3));
			show_gameslots_for_newgame();
		}
	}

	/// <summary>
	/// Unlike the load view, every slot button stays active here: occupied slots offer OVERWRITE
	/// with the party preview, and free slots offer START NEW with blank previews.
	/// </summary>
	void show_gameslots_for_newgame() {
		if (firstgameslotshowing<6) {
			GameslotPlusBtn.SetActive(true);
		} else {
			GameslotPlusBtn.SetActive(false);
		}
		if (firstgameslotshowing>2) {
			GameslotMinusBtn.SetActive(true);
		} else {
			GameslotMinusBtn.SetActive(false);
		}
		for (int a=0; a<3; a++) {
			int savegame = firstgameslotshowing+a;
			bool savegamethere = DM.GetComponent<SaveLoadScript>().is_there_a_savegamefile(savegame);
			if (savegamethere) {
				gameslotbuttons[a].SetActive(true);
				gameslotbuttontexts[a].GetComponent<Text>().text = "OVERWRITE";

				show_gameslot_party(a,savegame);

			} else {
				gameslotbuttons[a].SetActive(true);
				gameslotbuttontexts[a].GetComponent<Text>().text = "START NEW";
				gameslotlocationtexts[a].GetComponent<Text>().text = "";
				for (int b=0; b<6; b++) {
					gameslot_playerpics[b][a].SetActive(false);
					gameslot_playertexts[b][a].GetComponent<Text>().text = "";
				}
			}
		}
	}

	/// <summary>
	/// Confirming the overwrite warning moves on to the same default-party choice a free slot gets;
	/// ConfirmPanel and the waiting flag stay set.
	/// </summary>
	public void overwriteConfirmBtn_clicked () {
		ConfirmOverwritePanel.SetActive(false);
		ConfirmDefaultPanel.SetActive(true);
	}

	public void overwriteCancelBtn_clicked () {
		ConfirmPanel.SetActive(false);
		waiting_for_confirmation = false;
	}

	public void createPartyBtn_clicked () {
		waiting_for_confirmation = false;
		Scene_Manager.GetComponent<SceneManagement>().show_character_creation();
		ConfirmPanel.SetActive(false);
	}

	/// <summary>
	/// Shows the loading popup and defers the default-party start by 0.05 s via the "stdparty"
	/// instruction.
	/// </summary>
	public void defaultPartyBtn_clicked () {
		waiting_for_confirmation = false;
		ProcessingText_LoadingPopupPanel.SetActive(false);
		LoadingText_LoadingPopupPanel.SetActive(true);
		LoadingPopupPanel.SetActive(true);
		ConfirmPanel.SetActive(false);
		going_through_timed_sequence = true;
		sequencetrigger = Time.time+0.05f;
		sequence_instructions = "stdparty";
	}

	/// <summary>
	/// Sets waiting_for_confirmation, so slot, paging and backup-slot clicks are ignored until a
	/// handler that clears it runs.
	/// </summary>
	public void ask_for_cinematics_choice () {
		waiting_for_confirmation = true;
		MainmenuPanel.SetActive(false);
		PickGameslotPanel.SetActive(false);
		BackupRestorePanel.SetActive(false);
		BackupRestoreConfirmPanel.SetActive(false);
		GameslotchoiceBackBtn.SetActive(false);
		LoadingPopupPanel.SetActive(false);
		ConfirmPanel.SetActive(true);
		ConfirmCinematicsPanel.SetActive(true);
	}
	
	void execute_stdparty_command () {
		Scene_Manager.GetComponent<SceneManagement>().start_with_default_party();
	}

	/// <summary>
	/// whichone is the on-screen slot, so the absolute slot is page start plus offset; that slot
	/// becomes the selected one for later backup or restore. Each of the four backup slots gets a
	/// restore button only if its file exists. The popup is switched to its "processing" text here
	/// for the backup or restore that may follow.
	/// </summary>
	public void backup_restore_button_clicked (int whichone) {
		if (!waiting_for_confirmation) {
			int calcsave = firstgameslotshowing+whichone;
			DM.GetComponent<SaveLoadScript>().select_savegameslot(calcsave);
			if (DM.GetComponent<SaveLoadScript>().is_there_a_savegamefile(calcsave)) {
				SavegameAlreadyThereText.SetActive(true);
				SavegameFreeText.SetActive(false);
			} else {
				SavegameAlreadyThereText.SetActive(false);
				SavegameFreeText.SetActive(true);
			}
			for (int b=0; b<4; b++) {
				if (DM.GetComponent<SaveLoadScript>().is_there_a_backupfile(b)) {
					BackupSlotRestoreBtns[b].SetActive(true);

					string backup_name = DM.GetComponent<SaveLoadScript>().tell_me_backup_slot_name(b);
					// Drops the last character of the stored description, undoing the "x" that
					// execute_backup_command appends: "BACKUP A" is stored as "BACKUP Ax" and
					// shown as "A) BACKUP A".
					backup_name = backup_name.Substring(0,backup_name.Length-1);

					Backupnamelabels[b].GetComponent<Text>().text = ""+label_characters[b]+") "+backup_name;

				} else {
					BackupSlotRestoreBtns[b].SetActive(false);

					Backupnamelabels[b].GetComponent<Text>().text = ""+label_characters[b]+") --- empty ---";
				}
			}
			BackupRestorePanel.SetActive(true);
			ProcessingText_LoadingPopupPanel.SetActive(true);
			LoadingText_LoadingPopupPanel.SetActive(false);
			BackupRestoreConfirmPanel.SetActive(false);
		}
	}

	/// <summary>
	/// A backup is offered only when the selected savegame slot has a file; otherwise only the
	/// message text changes and no confirm panel opens. The default name "BACKUP &lt;letter&gt;" is
	/// written to both the input field and backup_name, so confirming without typing still has a
	/// name.
	/// </summary>
	public void backup_now_clicked (int which_backup_slot) {
		if (DM.GetComponent<SaveLoadScript>().is_there_a_savegamefile(DM.GetComponent<SaveLoadScript>().tell_me_savegame_slot_selected())) {
			waiting_for_confirmation = true;

			DM.GetComponent<SaveLoadScript>().select_backupslot(which_backup_slot);
			if (DM.GetComponent<SaveLoadScript>().is_there_a_backupfile(which_backup_slot)) {
				BackupRestoreConfirmText.GetComponent<Text>().text = "YOU ARE ABOUT TO OVERWRITE AN EXISTING BACKUP IN SLOT '"+label_characters[which_backup_slot]+"'.  PLEASE LABEL THIS BACKUP (2-16 ALPHANUMERIC) AND CONFIRM";
			} else {
				BackupRestoreConfirmText.GetComponent<Text>().text = "YOU SELECTED THE FREE BACKUP SLOT '"+label_characters[which_backup_slot]+"' PLEASE LABEL THIS BACKUP (2-16 ALPHANUMERIC) AND CONFIRM";
			}

			BackupnameField.GetComponent<InputField>().text = "BACKUP "+label_characters[which_backup_slot];
			backup_name = "BACKUP "+label_characters[which_backup_slot];
			BackupnameField.SetActive(true);

			backup_restore_confirm_action = "confirm backup";
			BackupRestoreConfirmPanel.SetActive(true);
		} else {
			BackupRestoreConfirmText.GetComponent<Text>().text = "YOU HAVE NOT SELECTED A SAVEGAME THAT IS IN USE. THERE IS NOTHING TO BACKUP.";
		}
	}

	/// <summary>
	/// No existence check on the backup here; the restore buttons are only activated for backup
	/// slots whose file exists. The prompt differs only by whether the target savegame slot is
	/// occupied, and the name field is hidden because restore needs no label.
	/// </summary>
	public void restore_now_clicked (int which_backup_slot) {
		waiting_for_confirmation = true;

		DM.GetComponent<SaveLoadScript>().select_backupslot(which_backup_slot);
		if (DM.GetComponent<SaveLoadScript>().is_there_a_savegamefile(DM.GetComponent<SaveLoadScript>().tell_me_savegame_slot_selected())) {
			BackupRestoreConfirmText.GetComponent<Text>().text = "YOU ARE ABOUT TO OVERWRITE AN EXISTING SAVEGAME! PLEASE CONFIRM TO PROCEED.";
		} else {
			BackupRestoreConfirmText.GetComponent<Text>().text = "YOU ARE ABOUT TO RESTORE THIS BACKUP FILE INTO A FREE SAVEGAME SLOT. PLEASE CONFIRM TO PROCEED.";
		}

		BackupnameField.SetActive(false);

		backup_restore_confirm_action = "confirm restore";
		BackupRestoreConfirmPanel.SetActive(true);
	}

	/// <summary>
	/// Copies the pending "confirm backup" or "confirm restore" action into the deferred
	/// instruction, run 0.1 s later by Update.
	/// </summary>
	public void confirmed_backuprestore_action () {
		ProcessingText_LoadingPopupPanel.SetActive(true);
		LoadingText_LoadingPopupPanel.SetActive(false);
		LoadingPopupPanel.SetActive(true);

		going_through_timed_sequence = true;
		sequencetrigger = Time.time+0.1f;
		sequence_instructions = ""+backup_restore_confirm_action;
	}

	/// <summary>
	/// Keeps backup_name in step with the input field; execute_backup_command reads backup_name,
	/// not the field.
	/// </summary>
	public void backupname_changed () {
		backup_name = ""+BackupnameField.GetComponent<InputField>().text;
	}

	/// <summary>
	/// Reports success or failure in a popup, then schedules the return to the load view.
	/// waiting_for_confirmation is cleared here, before that return runs, so the guard in
	/// LOADGAME_MenuBtn_clicked lets it through.
	/// </summary>
	public void execute_backup_command () {
		DM.GetComponent<SaveLoadScript>().set_backup_description_string(backup_name+"x");
		bool backupsuccessful = DM.GetComponent<SaveLoadScript>().execute_backup_procedure();
		if (!backupsuccessful) {
			Popup_mgr.popup_MapMood("THE BACKUP PROCESS FAILED.  THE BACKUP HAS NOT BEEN CREATED.",false);
		} else {
			Popup_mgr.popup_note_DailyReset_different_text("BACKUP\nSAVED");
		}
		going_through_timed_sequence = true;
		sequencetrigger = Time.time+0.05f;
		sequence_instructions = "hide backuprestore and confirm screen";
		waiting_for_confirmation = false;
	}

	public void execute_restore_command () {
		bool success = DM.GetComponent<SaveLoadScript>().execute_restore_procedure();
		if (!success) {
			Popup_mgr.popup_MapMood("THE RESTORE FROM BACKUP FAILED.  THE SAVEGAME SLOT HAS BEEN KEPT AS IS.",false);
		} else {
			Popup_mgr.popup_note_DailyReset_different_text("SAVEGAME\nRESTORED");
		}
		going_through_timed_sequence = true;
		sequencetrigger = Time.time+0.05f;
		sequence_instructions = "hide backuprestore and confirm screen";
		waiting_for_confirmation = false;
	}

	/// <summary>
	/// Converts the selected absolute slot back to its on-page offset so
	/// backup_restore_button_clicked rebuilds the backup panel for the same slot.
	/// </summary>
	void hide_backuprestore_confirm_screen () {
		LoadingPopupPanel.SetActive(false);
		BackupRestoreConfirmPanel.SetActive(false);
		backup_restore_button_clicked(DM.GetComponent<SaveLoadScript>().tell_me_savegame_slot_selected()-firstgameslotshowing);
	}

	/// <summary>
	/// Re-enters the load view through LOADGAME_MenuBtn_clicked, so the slot previews are rebuilt
	/// from the files as they now stand and the page jumps to the last used slot.
	/// </summary>
	void hide_backuprestore_and_confirm_screen () {
		LoadingPopupPanel.SetActive(false);
		BackupRestorePanel.SetActive(false);
		BackupRestoreConfirmPanel.SetActive(false);

		LOADGAME_MenuBtn_clicked();
	}

	public void cancel_backuprestore_action () {
		BackupRestoreConfirmPanel.SetActive(false);
		waiting_for_confirmation = false;
	}




	/// <summary>
	/// The chosen slot is selected before anything else, so later confirm handlers and the load
	/// work on it. In "new" mode, an occupied slot shows the overwrite warning with a beep, and a
	/// free slot goes straight to the default-party choice. In "load" mode, the loading popup is
	/// shown and loading is deferred 0.05 s.
	/// </summary>
	public void gameslot_button_clicked(int whichone) {
		if (!waiting_for_confirmation) {
			int savegame = firstgameslotshowing+whichone;
			DM.GetComponent<SaveLoadScript>().select_savegameslot(savegame);
			if (gameslotmodus.Equals("new")) {
				waiting_for_confirmation = true;
				//do you really want to start new game from there ?
				ConfirmPanel.SetActive(true);
				bool savegamethere = DM.GetComponent<SaveLoadScript>().is_there_a_savegamefile(savegame);
				if (savegamethere) {
					// show overwriteconfirm panel , with warning
					ConfirmOverwritePanel.SetActive(true);
					ConfirmDefaultPanel.SetActive(false);
					ConfirmCinematicsPanel.SetActive(false);
					Music_mgr.play_UIbeep_sound();
				} else {
					// show defaultconfirm panel
					ConfirmOverwritePanel.SetActive(false);
					ConfirmDefaultPanel.SetActive(true);
					ConfirmCinematicsPanel.SetActive(false);
				}
			} else if (gameslotmodus.Equals("load")) {
				ProcessingText_LoadingPopupPanel.SetActive(false);
				LoadingText_LoadingPopupPanel.SetActive(true);
				LoadingPopupPanel.SetActive(true);
				// load game from savegame file
				going_through_timed_sequence = true;
				sequencetrigger = Time.time+0.05f;
				sequence_instructions = "loading";
			} else {
				Debug.LogError("unknown modus for savegameclick: "+gameslotmodus);
			}
		}
	}
	
	/// <summary>
	/// Runs the load steps in order: load all party data, run xp_glitch_check on it, then start the
	/// world scene.
	/// </summary>
	void execute_load_command () {
		DM.GetComponent<SaveLoadScript>().loadallpartydata();
		DM.GetComponent<SaveLoadScript>().xp_glitch_check();
		Scene_Manager.GetComponent<SceneManagement>().start_worldscene(false,false);
	}

	/// <summary>
	/// The plus button is hidden at page 6, so this cannot go past slots 6..8 by normal clicks. Any
	/// mode other than "load" redraws with the new-game view.
	/// </summary>
	public void gameslotPlusBtnclick () {
		if (!waiting_for_confirmation) {
			firstgameslotshowing+=3;
			if (gameslotmodus.Equals("load")) {
				show_gameslots_for_loading();
			} else {
				show_gameslots_for_newgame();
			}
		}
	}

	public void gameslotMinusBtnclick () {
		if (!waiting_for_confirmation) {
			firstgameslotshowing-=3;
			if (gameslotmodus.Equals("load")) {
				show_gameslots_for_loading();
			} else {
				show_gameslots_for_newgame();
			}
		}
	}


	/// <summary>
	/// Sets every main panel, the paging buttons, the three slot buttons and all 6x3 member
	/// pictures to one state. It needs gameslot_playerpics, which Start builds.
	/// </summary>
	void flip_all_setactives (bool value) {
		MainmenuPanel.SetActive(value);
		PickGameslotPanel.SetActive(value);
		BackupRestorePanel.SetActive(value);

		GameslotPlusBtn.SetActive(value);
		GameslotMinusBtn.SetActive(value);
		for (int a=0; a<3; a++) {
			gameslotbuttons[a].SetActive(value);
		}
		for (int a=0; a<6; a++) {
			gameslot_playerpics[a][0].SetActive(value);
			gameslot_playerpics[a][1].SetActive(value);
			gameslot_playerpics[a][2].SetActive(value);
		}

		ConfirmPanel.SetActive(value);
		LoadingPopupPanel.SetActive(value);
	}

	void choose_button_sizes () {
		for (int a=0; a<to_be_sized_medium_buttons.Count; a++) {
			to_be_sized_medium_buttons[a].GetComponent<Image>().sprite = pic_ref.sized_medium_button();
		}
		for (int a=0; a<to_be_sized_big_buttons.Count; a++) {
			to_be_sized_big_buttons[a].GetComponent<Image>().sprite = pic_ref.sized_big_button();
		}
	}

	/// <summary>
	/// Each object is first activated and then deactivated, leaving everything hidden. After that
	/// the references are taken from DM and Scene_Manager, button sprites are chosen, and the
	/// deferred-command state and A..D labels are set. Handlers that use pic_ref, Music_mgr or
	/// label_characters need this call first.
	/// </summary>
	public void initiate_my_stuff () {
		flip_all_setactives(true);
		flip_all_setactives(false);
		MainmenuPanel.SetActive(false);
		PickGameslotPanel.SetActive(false);
		BackupRestorePanel.SetActive(false);
		GameslotchoiceBackBtn.SetActive(false);
		ConfirmPanel.SetActive(false);
		LoadingPopupPanel.SetActive(false);

		pic_ref = DM.GetComponent<ImageReferencer>();
		name_ref = DM.GetComponent<NameReferencer>();
		map_ref = DM.GetComponent<MapData>();
		Music_mgr = Scene_Manager.GetComponent<MusicMgr>();
		Popup_mgr = Scene_Manager.GetComponent<PopupManager>();

		choose_button_sizes();

		going_through_timed_sequence = false;
		sequencetrigger = 0.0f;
		sequence_instructions = "nothing";

		label_characters = new Dictionary<int, string>();
		label_characters[0] = "A";
		label_characters[1] = "B";
		label_characters[2] = "C";
		label_characters[3] = "D";
	}

	/// <summary>
	/// The flag is cleared before the command runs, so a command can schedule the next one. Backup
	/// and restore do this: they set "hide backuprestore and confirm screen", which runs 0.05 s
	/// later. An instruction matching none of the strings is dropped without effect.
	/// </summary>
	void Update () {
		if (going_through_timed_sequence) {
			if (Time.time>sequencetrigger) {
				going_through_timed_sequence = false;
				if (sequence_instructions.Equals("loading")) {
					execute_load_command();
				} else if (sequence_instructions.Equals("stdparty")) {
					execute_stdparty_command();
				} else if (sequence_instructions.Equals("confirm restore")) {
					execute_restore_command();
				} else if (sequence_instructions.Equals("confirm backup")) {
					execute_backup_command();
				} else if (sequence_instructions.Equals("hide backuprestore and confirm screen")) {
					hide_backuprestore_and_confirm_screen();
				} else if (sequence_instructions.Equals("hide backuprestore confirm screen")) {
					hide_backuprestore_confirm_screen();
				}
			}
		}
	}
}
