/*
 * Handles weapon-menu buttons: several play a sound through the MainMenu object's AudioSource, and
 * most hand the action to MenuWeaponControlar. Start must run before any handler that plays a
 * sound, since it fetches that AudioSource.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuWeaponClick : MonoBehaviour
{
		public MenuWeaponControlar.GunItems gunItem;
		public MenuWeaponControlar menuWeaponControlar;
		public MainMenuAnimController mainMenuAnimController;
		public Animator animatorRight;
		public Animator animatorLeft;
		public Animator GunSelection;
		/// <summary>
		/// Needs at least two clips: index 0 is shared by most sound-playing handlers here, and
		/// index 1 is used only by btnPlay.
		/// </summary>
		public AudioClip[] audioClip;
		private AudioSource source;
		private GameObject mainMenu;
		private static Dictionary<string,int> al;

		// Use this for initialization
		void Start ()
		{
				mainMenu = GameObject.Find ("MainMenu(Clone)");
				source = mainMenu.GetComponent<AudioSource> ();	
		}
		private void animationPlay ()
		{
		}
		public void btnClick ()
		{
				source.PlayOneShot (audioClip [0]);
				animationPlay ();	
				// The gunItem set on this button decides which item MenuWeaponControlar switches
				// to.
				menuWeaponControlar.ChangeItem (gunItem);
		}
		public void btnPlay ()
		{	
				source.PlayOneShot (audioClip [1]);
				menuWeaponControlar.rewardScreen ();
		}
		public void btnUpgarde ()
		{
				menuWeaponControlar.Upgarde ();
		}
	/// <summary>
	/// Plays the sound only; btnName is ignored.
	/// </summary>
	public void dailogBoxbtnClick(string btnName){
		source.PlayOneShot (audioClip [0]);
	}
		public void dailogBoxbtn (string btnName)
		{
				// Only "btnBack" is handled; any other name does nothing, not even play a sound.
				switch (btnName) {
				case "btnBack":	
						source.PlayOneShot (audioClip [0]);
						menuWeaponControlar.DaligBox.SetActive (false);
						break;
				}
		}

		public void btnGunPurchaseclick ()
		{
				source.PlayOneShot (audioClip [0]);
				menuWeaponControlar.btnGunPurchase ();

		}
		public void btnStartGameclick ()
		{
				menuWeaponControlar.PlayBtn ();
		}
		public void btnCountinue ()
		{
				menuWeaponControlar.continu ();
		}
}
