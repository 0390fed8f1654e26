/*
 * Handles the player's combat state: Fire1 fires a projectile, Fire2 starts the explosion
 * coroutine, and hit points are tracked and shown on a health bar. Each hit spawns floating damage
 * numbers. At zero hp it tells the ThirdPersonController to kill the character, sets invincible,
 * and schedules WakeUp after 3 seconds. WakeUp restores hp, wakes the controller and clears
 * invincibility one second later. Explode spends explosion ammo, AddExplosionAmmo refills it, and
 * both toggle the on-screen explosion button.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CharacterScript : MonoBehaviour {
	
	/// <summary>
	/// Set to 20 in the constructor and copied into hp in Awake, so both must be set before the
	/// first health bar update.
	/// </summary>
	float hpMax;
	bool injured;
	float hp;
	/// <summary>
	/// True while dead and for one second after waking, and blocks damage, firing and explosions.
	/// </summary>
	bool invincible;
	float hitCounter;
	int explosionAmmo;
	public EasyButton explosionButton;
	public UISprite healthBar;
	public GameObject projectileObj;
	public GameObject explosionObj;
	public float projectileSize;
	
	/// <summary>
	/// x is how far forward and y how far up the projectile spawns from the character.
	/// </summary>
	Vector2 attackOffset;
	int attackPower;
	public Transform ptsPrefab;
	
	public AnimationClip damageAnimation;
	public AnimationClip deathAnimation;
	public AnimationClip castAnimation;
	
	public CharacterScript () {
		hpMax = 20f;
		explosionAmmo = 1;
		projectileSize = 0.7f;
	}
	
	public virtual void Awake () {
		hp = hpMax;
		attackOffset = new Vector2(0.2f, 0.5f);
		attackPower = 6;
		setHealthBar();
	}
	
	public virtual void setHealthBar () {
		// Clamped so damage past zero hp shows an empty bar instead of a negative fill; e.g. hp 14
		// of 20 gives 0.7.
		float barAmount = Mathf.Clamp01(hp / hpMax);
		healthBar.fillAmount = barAmount;
	}
	
	public virtual void Update () {
		
		if (Input.GetButtonDown("Fire1"))
		{
			FireProjectile();
		}
		if (Input.GetButtonDown("Fire2"))
		{
			StartCoroutine(Explode());
		}
		
		//update status bars
		setHealthBar();
	}
	
	public virtual void SpawnPts (float points, float x, float y) {
		// Inputs are viewport coordinates from 0 to 1, and clamping keeps the label inside the
		// screen; e.g. an x of 1.2 becomes 0.95.
		x = Mathf.Clamp(x, 0.05f, 0.95f);
		y = Mathf.Clamp(y, 0.05f, 0.9f);
		// Placed at a viewport position, which matches how GUIText objects are positioned on
		// screen.
		Transform pointsInst = (Transform)Instantiate(ptsPrefab, new Vector3(x, y, 0), Quaternion.identity);
		pointsInst.guiText.text = points.ToString();
	}
	
	public virtual void hit (int damage, Vector3 enemyPos) {
		if (invincible==false && hp>0)
		{
			//take damage
			Vector3 pointsOffset = new Vector3(0, 2, 0);
			Vector3 worldPos = transform.position + pointsOffset;
			Vector3 screenPos = Camera.main.WorldToViewportPoint (worldPos);
			SpawnPts(damage, screenPos.x, screenPos.y);
			// The damage animation plays even on the killing blow, and the death animation below
			// then replaces it on the same layer.
			hp -= damage;
			animation.Play(damageAnimation.name);
			if (hp<=0)
			{
				Debug.Log("CHARACTER DEAD");
				//character is dead
				animation.Play(deathAnimation.name);
 				((ThirdPersonController) gameObject.GetComponent(typeof(ThirdPersonController))).killCharacter();
				invincible = true; //player cant be injured while dead
				// Invoke calls WakeUp by name after 3 seconds of scaled time, so renaming WakeUp
				// breaks revival.
				Invoke("WakeUp",3);
			}
		}
	}
	
	public virtual void WakeUp () {
		hp = hpMax;
		((ThirdPersonController) gameObject.GetComponent(typeof(ThirdPersonController))).wakeCharacter();
		// Invincibility lasts one more second after revival so the player is not hit the moment
		// they wake.
		Invoke("DisableInvincible",1);
	}
	
	public virtual void DisableInvincible () {
		invincible = false;
	}
	
	public virtual void AddExplosionAmmo () {
		// Ammo has no upper limit; every call re-enables the explosion button.
		explosionAmmo++;
		explosionButton.isActivated = true;
	}
	
	void FireProjectile () {
		if (!invincible)
		{
			// e.g. with the offset set in Awake, the projectile spawns 0.2 units ahead of the
			// character and 0.5 above it.
			Vector3 spawnPos = transform.position + (transform.forward * attackOffset.x) + (Vector3.up * attackOffset.y);
			GameObject clone = (GameObject)Instantiate(projectileObj, spawnPos, Quaternion.identity);
			((PlayerProjectile) clone.GetComponent(typeof(PlayerProjectile))).startUp(projectileSize, transform.forward, transform.rotation, attackPower);
		}
	}
	
	IEnumerator  Explode () {
		if (!invincible && explosionAmmo>=1)
		{
			// Ammo is taken before the 0.3 second wait, so a second Fire2 press during the cast
			// cannot reuse the same charge.
			explosionAmmo--;
			animation.Play(castAnimation.name);
			// WaitForSeconds uses scaled time, so pausing with a timeScale of 0 delays the
			// explosion.
			yield return new WaitForSeconds(0.3f);
			GameObject spawnMistInst = (GameObject) Instantiate(explosionObj, transform.position, Quaternion.identity);
			((ParticleEmitter) spawnMistInst.GetComponent(typeof(ParticleEmitter))).minSize*=40;
			((ParticleEmitter) spawnMistInst.GetComponent(typeof(ParticleEmitter))).maxSize*=40;
			((ParticleEmitter) spawnMistInst.GetComponent(typeof(ParticleEmitter))).rndVelocity*=2;
			((ParticleEmitter) spawnMistInst.GetComponent(typeof(ParticleEmitter))).worldVelocity*=2;
			((ParticleAnimator) spawnMistInst.GetComponent(typeof(ParticleAnimator))).force*=2;
			((LevelController) GameObject.Find("LevelController").GetComponent(typeof(LevelController))).killAllNearbyMinions();
			// The button is disabled only when ammo runs out, and AddExplosionAmmo turns it back
			// on.
			if (explosionAmmo==0)
			{
				explosionButton.isActivated=false;
			}
		}
	}
}
