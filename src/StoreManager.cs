using System;
using UnityEngine;


/// <summary>
/// Store screen with four side-by-side category backgrounds; arrows slide between them and each has
/// its own vertical scroll list.
/// </summary>
public class StoreManager : MonoBehaviour {
	const float inertiaDuration = 0.5f;
	
	float scrollVelocity;
	float timeTouchPhaseEnded;
	public Vector2 scrollPosition;
	public GameObject InappScroll;//the scroll bar gameObject
	GameObject _parentObject;//Parentobject get whic is the main parent object in which the child is attached
	GameObject _currentObject;//Currentobject get if it is the current gameobject where in mouse Raycast
	bool isSliding;//isSliding bool value
	public GameObject[] arrows;//The Array arrows arroe the left right arows gameobject
	/// <summary>
	/// Start and Update index four entries, so fewer than four backgrounds throw.
	/// </summary>
	public GameObject[] Bgs;//the Gameobject Bgs the length is 4
	float[] _BgX;//The Background gameobject X axis position
	float slideEndTime;
	float slideTimeLeft;
	float frameDistance;
	float forward;
	float reverse;
	float limit;//scrolling limit for the scroll bar changes for different store menu items.
	public float distance;
	public string buttonName;
	public Camera _cam;//the camera to be activate when we are in store
	public Camera _main;// main menu camera component
	Vector3 InappScrollPosition;//scroll bar position
	Vector3 startPos;
	public Texture2D selectTexture;//Select EquipWeapon or Select Weapon
	public Texture2D selectWeaponTex;//the texture for normal sword, bat or pistol, ri etle, shortgun for selection
	public Texture2D normalWeaponTex;
	bool[] selectedMele;
	bool[] selectedRange;
	int bgNo;//the scroll Background index
	bool[] skillSatus;
	bool[] weaponStatus;
	Ray _ray;
	RaycastHit _hit;
	#region MonoBehaviour
	void Start () 
	{
		GlobalVariables._instance.IsCameraEnabled = false;
		InappScrollPosition = Vector3.zero;
		// Scroll values are kept at 1000 times world units; a y of 1.48 is stored as 1480.
		startPos = InappScroll.transform.position * 1000;
		scrollPosition = InappScroll.transform.position * 1000;
		skillSatus = new bool[6];
		weaponStatus = new bool[6];
		
		selectedMele=new bool[2];
		selectedRange=new bool[4];
		// Baseball bat and pistol start out selected.
		selectedMele[0] = true;
		selectedRange[0] = true;
		_BgX = new float[4];
		for (int i = 0; i < 4; i++) {
			// Each background's starting x is saved; a slide snaps the current one back onto the
			// first slot's x.
			_BgX[i] = Bgs[i].transform.position.x;
		}
		Organize ();
		SelectWeapon ();
	}
	void Update () 
	{
		MouseRayCast ();
		InappScrollPosition = InappScroll.transform.position;
		// Clamps scroll to 1480 up to the current page limit; only values strictly inside that
		// range move the bar, and a value of exactly 1480 leaves it in place.
		if (scrollPosition.y > 1480 && scrollPosition.y <= limit) {
			InappScrollPosition = new Vector3 (InappScrollPosition.x, scrollPosition.y / 1000, InappScrollPosition.z);
		} else if (scrollPosition.y > limit) {
			scrollPosition.y = limit;
		} else if (scrollPosition.y < 1480) {
			scrollPosition.y = 1480;
		}
		InappScroll.transform.position = InappScrollPosition;
		if (isSliding) {
			Vector3 bgPos = Bgs[bgNo].transform.position;
			// While sliding, all four backgrounds move together at 5 units per second, left or
			// right by sign.
			frameDistance = distance * Time.deltaTime;
			for (int i =0; i < 4; i++) {
				Bgs[i].transform.Translate (frameDistance, 0, 0);
			}
			// slideEndTime is two seconds ahead at the start and slideTimeLeft counts down, so the
			// slide runs about one second (about 5 units) before snapping into place.
			slideTimeLeft =  slideEndTime - Time.time;
			if(slideTimeLeft <= 1)
			{
				isSliding = false;
				slideTimeLeft = 0;
				Bgs[bgNo].transform.position = new Vector3(_BgX[0],bgPos.y,bgPos.z);
			}
		}
		// Arrow presses are ignored while a slide is in progress; the button name stays set and
		// runs once the slide ends.
		if (buttonName == "ArrowLeft" && !isSliding) 
		{
			isSliding = true;
			slideEndTime = Time.time + 2;
			distance = 5;
			buttonName = string.Empty;
			bgNo--;
			Organize();
		}
		// The name is never cleared here, so this runs every frame until the store object is
		// destroyed.
		if (buttonName == "Close") 
		{
			GlobalVariables._instance.IsStoreActive = false;
			_main.enabled = true;
			GlobalVariables._instance.IsCameraEnabled = true;
			_cam.enabled = false;
			StatsManager._instance.UpdateUpgrades();
			Destroy(GlobalVariables._instance._menuScreen);
			GlobalVariables._instance._menuScreen = null;
			StatsManager._instance.OnLoad();
			
		}
		if (buttonName == "ArrowRight" && !isSliding) 
		{
			isSliding = true;
			slideEndTime = Time.time + 2;
			distance = -5;
			buttonName = string.Empty;
			bgNo++;
			Organize();
		}
		if (buttonName == "Select") 
		{
			// Buying and upgrading only happen on pages 1 and 3.
			if(bgNo == 1 || bgNo == 3)
			{
				BuyWeapon();
				Upgrade ();
				buttonName = string.Empty;
			}
		}
		if (buttonName == "Box9" && bgNo == 3) 
		{
			SelectWeapon();
			buttonName = string.Empty;
		}

		// Tapping a skill or weapon row expands or collapses its detail panel.
		if (buttonName.Contains ("SkillItem") || buttonName.Contains ("WeaponItem")) 
		{
			Slide();
			buttonName = string.Empty;
		}
		#region Mobile Input
		// With no single finger down, the last swipe keeps scrolling and eases to zero over
		// inertiaDuration.
		if (Input.touchCount != 1)
		{
			// If there's no scroll velocity, we don't have to do anything
			if (scrollVelocity != 0.0f)
			{
				// Slow down over time
				float t= (Time.time - timeTouchPhaseEnded)/ inertiaDuration;
				
				float frameVelocity = Mathf.Lerp(scrollVelocity, 0, t);
				scrollPosition.y += frameVelocity * Time.deltaTime * 5;
				
				// After the intertia duration is over, we force the scroll velocity to 0
				if (t >= 1)
				{
					scrollVelocity = 0;
				}
			}
		}
		// If there's a touch on the screen, calculate the scroll velocity
		else
		{    
			Touch touch = Input.touches[0];
			
			// Touch just started?
			// Stop any inertia
			if (touch.phase == TouchPhase.Began)
			{
				scrollVelocity = 0.0f;
			}
			// While touching update the position of the scroll view, based on how much the finger moved
			// Update the scroll velocity, in case the finger is released while still moving
			else if (touch.phase == TouchPhase.Moved)
			{
				// Velocity is pixels per second; Abs keeps the sign from the finger direction
				// alone.
				scrollVelocity = touch.deltaPosition.y / Mathf.Abs(touch.deltaTime);
				timeTouchPhaseEnded = Time.time;
			}
			// When the touch ends, calculate the final velocity
			else if (touch.phase == TouchPhase.Ended)
			{
				// Ignore movements of less than a certain amount; consider it a tap.

				if (Mathf.Abs(touch.deltaPosition.y) >= 5.0f)
					scrollVelocity = (touch.deltaPosition.y) / (touch.deltaTime);

				timeTouchPhaseEnded = Time.time;
			}
		}
		#endregion
	}
	#endregion
	/// <summary>
	/// Organize the store menu according to the current background index
	/// </summary>
	public void Organize()
	{
		// The second child of the current background is its scroll bar.
		InappScroll = Bgs[bgNo].transform.GetChild (1).gameObject;
		int length = Bgs.Length;
		// Arrows hide at the ends: page 0 has no left arrow and page 3 no right one. Limits are in
		// scroll units, e.g. 3500 is y 3.5.
		switch (bgNo) 
		{
		case 0:
			arrows[0].renderer.enabled = false;
			limit = 2500;
			break;
		case 3:
			arrows[1].renderer.enabled = false;
			limit = 3250;
			break;
		case 2:
			arrows[0].renderer.enabled = true;
			arrows[1].renderer.enabled = true;
			limit = 3500;
			break;
		case 1:
			arrows[0].renderer.enabled = true;
			arrows[1].renderer.enabled = true;
			limit = 2000;
			break;
		}
		// Each page change resets the scroll to where the first page's bar began.
		scrollPosition = startPos;
	}
	public void SelectWeapon()
	{
		#region Selection of Range and Mele Weapon
		// Nothing happens until something has been clicked.
		if (_parentObject == null)
			return;
		// The clicked item's parent holds all weapon rows; the first two are melee and the rest
		// ranged.
		GameObject tempParent = _parentObject.gameObject.transform.parent.gameObject;
		if (_parentObject.gameObject != null) 
		{
			switch(_parentObject.gameObject.name)
			{
			case "WeaponItem1":
				StatsManager._instance._playerMeleeWeapon = StatsManager.E_MELEEWEAPONSTATE.e_BASEBALLBAT;
				
				selectedMele[0] = true;
				selectedMele[1] = false;
				break;
			case "WeaponItem2":
				selectedMele[0] = false;
				selectedMele[1] = true;
				StatsManager._instance._playerMeleeWeapon = StatsManager.E_MELEEWEAPONSTATE.e_SWORD;
				break;
			// Only ranged entries 0 to 2 change; entry 3 keeps whatever it held.
			case "WeaponItem3":
				selectedRange[0] = true;
				selectedRange[1] = false;
				selectedRange[2] = false;
				StatsManager._instance._playerRangedWeapon = StatsManager.E_RANGEDWEAPONSTATE.e_PISTOL;
				break;
			case "WeaponItem4":
				selectedRange[1] = true;
				selectedRange[0] = false;
				selectedRange[2] = false;
				StatsManager._instance._playerRangedWeapon = StatsManager.E_RANGEDWEAPONSTATE.e_ASSAULTRIFILE;
				break;
			case "WeaponItem5":
				selectedRange[2] = true;
				selectedRange[1] = false;
				selectedRange[0] = false;
				StatsManager._instance._playerRangedWeapon = StatsManager.E_RANGEDWEAPONSTATE.e_SHORTGUN;
				break;
			}
		}
		for (int i = 0;i < tempParent.transform.childCount; i++) 
		{
			GameObject tempWeaponObj = tempParent.transform.GetChild(i).gameObject;
			// Row order must be melee first, then ranged; rows past index 5 would overrun the
			// ranged array.
			if(i < 2)
			{
				if(selectedMele[i])
				{
					// Child 1 of each row is the selection marker.
					tempWeaponObj.transform.GetChild(1).renderer.material.mainTexture = selectWeaponTex;
				}
				else
				{
					tempWeaponObj.transform.GetChild(1).renderer.material.mainTexture = normalWeaponTex;
				}
			}
			else if(i >= 2)
			{
				if(selectedRange[i-2])
				{
					tempWeaponObj.transform.GetChild(1).renderer.material.mainTexture = selectWeaponTex;
				}
				else
				{
					tempWeaponObj.transform.GetChild(1).renderer.material.mainTexture = normalWeaponTex;
				}
			}
		}
		#endregion
	}
	/// <summary>
	/// Buys the weapon from the store menu. according to the child gameobject tag your selecting
	/// </summary>
	public void BuyWeapon()
	{
		// The clicked object's grandparent name identifies the weapon.
		string tempTagName = _parentObject.transform.parent.name;
		switch (tempTagName) 
		{
		case "WeaponItem1":
			if(!StatsManager._instance.IsBatAcquired)
			{
				// Each weapon can be bought once; later clicks change nothing.
				_currentObject.renderer.material.mainTexture = selectTexture;
				StatsManager._instance.IsBatAcquired = true;
			}
			break;
		case "WeaponItem2":
			if(!StatsManager._instance.IsSwordAcquired)
			{
				_currentObject.renderer.material.mainTexture = selectTexture;
				StatsManager._instance.IsSwordAcquired = true;
				StatsManager._instance.SaveIsSwordAcquired();
			}
			break;
		case "WeaponItem3":
			if(!StatsManager._instance.IsPistolAcquired)
			{
				_currentObject.renderer.material.mainTexture = selectTexture;
				StatsManager._instance.IsPistolAcquired = true;
			}
			break;
		case "WeaponItem4":
			if(!StatsManager._instance.IsAssaultRifileAcquired)
			{
				_currentObject.renderer.material.mainTexture = selectTexture;
				StatsManager._instance.IsAssaultRifileAcquired = true;
				StatsManager._instance.SaveIsAssaultRifileAcquired();
			}
			break;
		case "WeaponItem5":
			if(!StatsManager._instance.IsShortGunAcquired)
			{
				_currentObject.renderer.material.mainTexture = selectTexture;
				StatsManager._instance.IsShortGunAcquired = true;
				StatsManager._instance.SaveIsShortGunAcquired();
			}
			break;
		case "WeaponItem6":
			break;
		}
	}
	/// <summary>
	/// upgrades the weapon from the store menu. according to the child gameobject tag your selecting
	/// </summary>
	public void Upgrade ()
	{
		// The grandparent holds the upgrade pips; its name selects which stat is raised.
		GameObject tempObj = _parentObject.transform.parent.gameObject;
		if (tempObj != null) 
		{
			for(int i = 0; i < tempObj.transform.childCount; i++)
			{
				Transform tempTrans = tempObj.transform.GetChild(i);
				// The first hidden pip is the next level; showing it marks the upgrade as owned.
				if(!tempTrans.renderer.enabled)
				{
					switch(tempObj.name)
					{
					case "SkillItem1":
						// Cooldown and the generic skill cap at 4 levels and health at 5; weapons
						// also cap at 4.
						int tempCooldown = StatsManager._instance.GetSaveUpgradeSplCoolDown();
						if(tempCooldown<4)
						{
							StatsManager._instance._splSkillCoolDownValue++;
							StatsManager._instance.SaveUpgradeSplCoolDown();
						}
						break;
					case "SkillItem2":
						int tempHealth = StatsManager._instance.GetSavedUpgradePlayerHealth();
						if(tempHealth<5)
						{
							StatsManager._instance._playerHealthUpgradedValue++;
							StatsManager._instance.SaveUpgradePlayerHealth();
						}
						break;
					case "SkillItem3":
						int tempGenericSkill = StatsManager._instance.GetSaveUpgradeSplGeneric();
						if(tempGenericSkill<4)
						{
							StatsManager._instance._splSkillGenericValue++;
							StatsManager._instance.SaveUpgradeSplGeneric();
						}
						break;
					case "WeaponItem1":
						if(StatsManager._instance.GetSaveUpgradeBat()<4)
						{
							StatsManager._instance._batUpgradeValue++;
							StatsManager._instance.SaveUpgradeBat();
						}
						break;
					case "WeaponItem2":
						if(StatsManager._instance.GetSaveUpgradeSword()<4)
						{
							StatsManager._instance._swordUpgradeValue++;
							StatsManager._instance.SaveUpgradeSword();
						}
						break;
					case "WeaponItem3":
						if(StatsManager._instance.GetSaveUpgradePistol()<4)
						{
							StatsManager._instance._pistolUpgradeValue++;
							StatsManager._instance.SaveUpgradePistol();
						}
						break;
					case "WeaponItem4":
						if(StatsManager._instance.GetSaveUpgradeAssualtRifle()<4)
						{
							StatsManager._instance._assaultRifileUpgradeValue++;
							StatsManager._instance.SaveUpgradeAssualtRifle();
						}
						break;
					case "WeaponItem5":
						if(StatsManager._instance.GetSaveUpgradeShortGun()<4)
						{
							StatsManager._instance._shotGunUpgradeValue++;
							StatsManager._instance.SaveUpgradeShortGun();
						}
						break;
					case "WeaponItem6":
						break;
					}
					// A pip is shown even when the level is already capped, and only one pip is
					// handled per click.
					tempTrans.renderer.enabled = true;
					break;
				}
			}
		}
	}
	/// <summary>
	/// Used to Slide the child gameobject when we click on that child.
	/// </summary>
	public void Slide()
	{
		// Opening a row pushes every row below it down 0.36; closing pulls them back up. Skill and
		// weapon rows each keep their own open state.
		bool[] rowStatus = buttonName.Contains("WeaponItem") ? weaponStatus : skillSatus;
		bool down = false;
		bool up = false;
		if (_parentObject != null) 
		{
			for (int i = 0; i < _parentObject.transform.childCount; i++) 
			{
				Transform tempCh = _parentObject.transform.GetChild(i);
				if(down)
				{
					Vector3 pos = tempCh.transform.position;
					pos.y -= 0.36f;
					tempCh.transform.position = pos;
				}
				else if(up)
				{
					Vector3 pos = tempCh.transform.position;
					pos.y += 0.36f;
					tempCh.transform.position = pos;
				}
				// The tapped row is opened if closed and closed if open.
				if(tempCh.name == buttonName && !rowStatus[i])
				{
					Vector3 position = tempCh.transform.position;
					position.y -= 0.36f;
					// Fixed z keeps the detail panel in front of its row.
					position.z = -0.1006178f;
					tempCh.transform.GetChild(0).position = position;
					down = true;
					up = false;
					if(rowStatus[i]) rowStatus[i] = false;
					else rowStatus[i] = true;
					tempCh.renderer.material.mainTexture = Resources.Load("StoreHilight/"+tempCh.name)as Texture;
				}
				else if(tempCh.name == buttonName && rowStatus[i])
				{
					Vector3 position = tempCh.transform.position;
					position.z = -0.1006178f;
					tempCh.transform.GetChild(0).position = position;
					down = false;
					up = true;
					if(rowStatus[i]) rowStatus[i] = false;
					else rowStatus[i] = true;
					tempCh.renderer.material.mainTexture = Resources.Load("StoreNormal/" + tempCh.name)as Texture;
				}
			}
			// Second pass: closes any other open row so only one stays expanded, and lifts the
			// rows beneath it.
			down = false;
			up = false;
			for (int i = 0; i <  _parentObject.transform.childCount; i++)
			{
				Transform tempCh = _parentObject.transform.GetChild(i);
				if(up)
				{
					Vector3 pos = tempCh.transform.position;
					pos.y += 0.36f;
					tempCh.transform.position = pos;
				}
				if(tempCh.name != buttonName && rowStatus[i])
				{
					Vector3 position = tempCh.transform.position;
					position.z = -0.1006178f;
					tempCh.transform.GetChild(0).position = position;
					up = true;
					if(rowStatus[i]) rowStatus[i] = false;
					else rowStatus[i] = true;
					tempCh.renderer.material.mainTexture = Resources.Load("StoreNormal/" + tempCh.name)as Texture;
				}
			}
		}
	}
	#region MouseRayCast
	private void MouseRayCast()
	{
		
		// The click is taken on mouse release; hidden objects are ignored so disabled buttons and
		// pips cannot be hit.
		if (Input.GetMouseButtonUp(0)) 
		{
			_ray = _cam.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(_ray,out _hit))
			{
				if(_hit.transform.renderer.enabled)
				{
					buttonName = _hit.transform.gameObject.name;
					_currentObject = _hit.transform.gameObject;
					// The parent is only updated when one exists; otherwise the previous parent is
					// kept.
					if(_hit.transform.parent != null)
						_parentObject = _hit.transform.parent.gameObject;
				}
			}
		}
	}
	#endregion
}
