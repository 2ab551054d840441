/*
 * Single board piece that carries its shape type, lock state and grid position, and glides toward
 * TargetPosition in FixedUpdate while Moving is set. Vertical falls ask GameMaster for a further
 * target on landing, while horizontal moves simply snap to the target. It drives its child
 * Animator through cached ids, can hide its sprites for a span of real time, and spawns particle
 * effects when destroyed or unlocked.
 */
using UnityEngine;

public class Item : MonoBehaviour {
	public enum ItemTypes
	{	
		Circle = 0,
		Triangle = 1,
		Square =2,
		Star = 3,
		Plus = 4,
		Diamond = 5,
		Octagon = 6,
		Tenstar = 7
	}
	internal bool Locked;
	public ItemTypes ItemType;
	public float Speed;
	public SpriteRenderer ShapeSprite;
	public SpriteRenderer LockSprite;
	internal int TempMatchValue;
	public ParticleSystem UnlockParticle;
	internal Transform ItemTransform;
	
	public GameObject DestroyPrefab;
	
	internal Vector3 TargetPosition;
	internal bool TriggerPowerParticle;
	internal bool Moving;
	internal bool MoveVertical;
	internal int ColIndex;
	internal int RowIndex;
	
	float AppearTime;
	/// <summary>
	/// Parameter names are hashed once per instance, so each Animate call skips a string lookup.
	/// </summary>
	private int HideLeftId = Animator.StringToHash("HideLeft");
	private int HideRightId = Animator.StringToHash("HideRight");
	private int AppearLeftId = Animator.StringToHash("AppearLeft");
	private int AppearRightId = Animator.StringToHash("AppearRight");
	private int DestroyId = Animator.StringToHash("Destroy");
	private int SlideId = Animator.StringToHash("Slide");
	private int DangerId = Animator.StringToHash("Danger");
	private int GameOverId = Animator.StringToHash("GameOver");
	
	private bool Hidden;
	private Animator ItemAnimator;
	
	void Awake () {
		ItemTransform = transform;
		ItemAnimator = GetComponentInChildren<Animator>();
		
	}
	// Use this for initialization
	void Start () {
		// Random.Range with ints excludes the upper bound: with LockItemDropChance 10 the draw is
		// 0–9, so about one item in ten starts locked, and a chance of 1 or less never locks.
		if(GameMaster.Instance.AllowLockedItems && Random.Range(0,GameMaster.Instance.LockItemDropChance) == 1){
			EnableLock();
		} else {
			DisableLock();
		}
	}
	
	void FixedUpdate(){
		if(Moving){
			if(MoveVertical){
				MoveVerticalToTarget();
				AnimateDanger(false);
			} else {
				MoveHorizontalToTarget();
			}
		} else if(RowIndex == 7){
			AnimateDanger(true);
			
		}
		if(Hidden){
			if(AppearTime < Time.realtimeSinceStartup){
				ShapeSprite.enabled = true;
				LockSprite.enabled = true;
				Hidden = false;
			}
		}
	}
	
	/// <summary>
	/// Falls by Speed × fixedDeltaTime per step, e.g. 0.2 units at Speed 10 with a 0.02 step. Once
	/// the next step would reach or pass TargetPosition.y, it stops and asks GameMaster for a next
	/// target; it snaps to TargetPosition only when that call returns false.
	/// </summary>
	void MoveVerticalToTarget () {
		float MoveDelta = Speed * Time.fixedDeltaTime;

		if (ItemTransform.position.y - MoveDelta > TargetPosition.y)
		{
        	ItemTransform.position = new Vector3(ItemTransform.position.x, ItemTransform.position.y - MoveDelta, 0);
		}
		else
		{
			Moving = false;
			if(!GameMaster.Instance.GetNextTargetToMove(ColIndex,RowIndex)){
        		ItemTransform.position = TargetPosition; 
			}
		}
	}
	
	void MoveHorizontalToTarget(){
		float HorizontalDist = TargetPosition.x - ItemTransform.position.x;
		// Horizontal moves run at a third of Speed, about 0.067 units per 0.02 step at Speed 10,
		// and snap once the remaining gap is no larger than one step.
		float MoveDelta = (Speed/3) * Time.fixedDeltaTime;
		if(Mathf.Abs(HorizontalDist) > MoveDelta){
			if(HorizontalDist > 0){
				ItemTransform.position = new Vector3(ItemTransform.position.x+MoveDelta, ItemTransform.position.y, 0);
			} else {
				ItemTransform.position =new Vector3(ItemTransform.position.x-MoveDelta, ItemTransform.position.y, 0);
			}
		} else {
			ItemTransform.position = TargetPosition;
			Moving = false;
		}
	}
	
	/// <summary>
	/// Returns the same number as the enum value; any other value falls back to 0.
	/// </summary>
	public int GetItemIndex(){
		switch(ItemType){
			case ItemTypes.Circle:
				return 0;
			case ItemTypes.Triangle:
				return 1;
			case ItemTypes.Square:
				return 2;
			case ItemTypes.Star:
				return 3;
			case ItemTypes.Plus:
				return 4;
			case ItemTypes.Diamond:
				return 5;
			case ItemTypes.Octagon:
				return 6;
			case ItemTypes.Tenstar:
				return 7;
			default:
				return 0;
		}
	}
	
	public void EnableLock(){
		Locked = true;
		LockSprite.gameObject.SetActive(true);
	}
	public void DisableLock(){
		Locked = false;
		LockSprite.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The deadline uses the real-time clock, so it runs independently of Time.timeScale.
	/// </summary>
	public void DisappearForSeconds(float time){
		ShapeSprite.enabled = false;
		LockSprite.enabled = false;
		AppearTime = Time.realtimeSinceStartup + time;
		Hidden = true;
	}
	public void AnimateHideLeft(){
		ItemAnimator.SetTrigger(HideLeftId);
	}
	
	public void AnimateHideRight(){
		ItemAnimator.SetTrigger(HideRightId);
	}
	
	public void AnimateAppearLeft(){
		ItemAnimator.SetTrigger(AppearLeftId);
	}
	
	public void AnimateAppearRight(){
		ItemAnimator.SetTrigger(AppearRightId);
	}
	
	public void AnimateDestroy(){
		ItemAnimator.SetTrigger(DestroyId);
		// The particle object is parented to the item so it follows the item's position.
		GameObject ParticleObject = (GameObject)Object.Instantiate(DestroyPrefab, ItemTransform.position, Quaternion.identity);
		ParticleObject.transform.parent = ItemTransform;
	}
	
	public void AnimateSlide(bool value){
		ItemAnimator.SetBool(SlideId,value);
	}
	public void AnimateDanger(bool value){
		ItemAnimator.SetBool(DangerId,value);
	}
	public void AnimateGameOver(bool value){
		ItemAnimator.SetBool(GameOverId,value);
	}
	public void AnimateUnlock(){
		// The unlock burst takes the shape sprite's color and is destroyed after one second.
		ParticleSystem UnlockParticleObject = (ParticleSystem)Object.Instantiate(UnlockParticle, ItemTransform.position, Quaternion.identity);
		UnlockParticleObject.startColor = ShapeSprite.color;
		UnlockParticleObject.transform.parent = ItemTransform;
		Destroy(UnlockParticleObject.gameObject,1);
	}
	
}
