/*
 * Turns mouse or touch drags into board moves: a press picks the RowSlider under the pointer, and
 * holding drags that row or the next-item bar through GameMaster. Passing a distance threshold
 * commits a row shift or an item drop. Static flags, also set by the two coroutines, limit which
 * slides are allowed, and Escape opens the menu.
 */
using UnityEngine;
using System.Collections;

public class PlayerInteraction : MonoBehaviour {
	public UIManager UIManager;
	internal static bool AllowLeftSlide;
	internal static bool AllowRightSlide;
	internal static bool AllowTopSlide;
	internal static int AllowedSlider;
	
	/// <summary>
	/// Both must be run through StartCoroutine; each sets its flag only after the given seconds.
	/// </summary>
	public static IEnumerator EnableTopRow(float time){
		yield return new WaitForSeconds(time);
		AllowTopSlide = true;
	}
	
	public static IEnumerator StartInteractionAfterSeconds(float time){
		yield return new WaitForSeconds(time);
		AllowSlide = true;
	}
	
	bool MouseDown;
	bool MouseUp;
	bool MouseHolding;
	int ClickedSlider = -1;
	RowSlider.SliderTypes ClickedSliderType;
	Vector3 ClickedMousePos;
	internal static bool AllowSlide = true;
	/// <summary>
	/// Resets the static flags when the scene starts, since static values outlive level loads;
	/// AllowedSlider -1 lets any row be dragged.
	/// </summary>
	void Start () {
		AllowLeftSlide = true;
		AllowRightSlide = true;
		AllowTopSlide = true;
		AllowedSlider = -1;
	}
	
	void Update () {
		MouseDown = Input.GetMouseButtonDown(0);
		MouseUp = Input.GetMouseButtonUp(0);
		MouseHolding = Input.GetMouseButton(0);
		
		if(MouseDown || MouseHolding || MouseUp){
			HandlePlayerMovement();
		}
		
		if(Input.GetKeyDown(KeyCode.Escape) && !GameMaster.Instance.isGameOver && !UIManager.GamePaused){
			
			UIManager.MenuButtonClick();
		}
	}
	
	/// <summary>
	/// Input counts only while the game runs unpaused with AllowSlide set, and outside Time mode
	/// only when no new items are waiting to be created.
	/// </summary>
	bool AllowInteraction(){
		return !GameMaster.Instance.isGameOver && !UIManager.GamePaused && AllowSlide && (GameMaster.GameMode == GameMaster.GameModeType.Time || !GameMaster.Instance.CreateNewitemsNextTurn);
	}
	
	void HandlePlayerMovement(){
		if(!AllowInteraction()){
			return;
		}
		
		Vector3 MousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		if(MouseDown){
			
			// A zero-direction ray returns the collider lying under the pointer.
			RaycastHit2D hit = Physics2D.Raycast(MousePos, Vector2.zero,Mathf.Infinity);
			
			if (hit.collider != null)
			{
				if (hit.transform.gameObject)
				{
					RowSlider TempRow = hit.transform.gameObject.GetComponent<RowSlider>();
					if(TempRow){
						// The next-item bar can always be grabbed; a normal row only when none of
						// its items are moving.
						if(TempRow.Type == RowSlider.SliderTypes.NextItem || !GameMaster.Instance.IsThereMovingItemOnRow(TempRow.SliderNo)){
							ClickedSliderType = TempRow.Type;
							ClickedSlider = TempRow.SliderNo;
							ClickedMousePos = MousePos;
						}
					}
				}
			}
		} else if(MouseHolding && ClickedSlider > -1 && (AllowedSlider == -1 || AllowedSlider == ClickedSlider)){
			float VerticalDist = ClickedMousePos.y - MousePos.y;
			float HorizontalDist = ClickedMousePos.x - MousePos.x;
			if(ClickedSliderType == RowSlider.SliderTypes.NextItem){
				if(AllowTopSlide && AnimationManager.ReadyToMove()){
					// Dragging down more than 0.5 units commits the drop and clears ClickedSlider,
					// so one drag drops once; shorter drags move the bar with the pointer.
					if(VerticalDist > 0.5f ){
						GameMaster.Instance.UpdateTutorial();
						GameMaster.Instance.TotalSlideCount++;
						GameMaster.Instance.PrepareToCreateItems();
						ClickedSlider = -1;
					} else if(AllowTopSlide){
						GameMaster.Instance.SlideNewItemBar(VerticalDist);
					}
				}
			} else {
				if(!GameMaster.Instance.IsThereMovingItemOnRow(ClickedSlider)){
					
					if(AllowLeftSlide || AllowRightSlide){
						// Example: a press at x 1.0 dragged to x 0.1 gives 0.9, past 0.8, and
						// because the press lies right of the pointer the row shifts left after
						// first snapping back to offset 0.
						if(Mathf.Abs(HorizontalDist) > 0.8f){
							if(((ClickedMousePos.x > MousePos.x) && (AllowLeftSlide)) || ((ClickedMousePos.x < MousePos.x) && (AllowRightSlide))){
													
								GameMaster.Instance.SlideItemsInRow(ClickedSlider,0,true);
								if(ClickedMousePos.x > MousePos.x){
									GameMaster.Instance.ShiftRowToLeft(ClickedSlider);
								} else {
									GameMaster.Instance.ShiftRowToRight(ClickedSlider);
								}
								GameMaster.Instance.UpdateTutorial();
								GameMaster.Instance.TotalSlideCount++;
								ClickedSlider = -1;
							}
						} else {
							
							if(((ClickedMousePos.x > MousePos.x) && (AllowLeftSlide)) || ((ClickedMousePos.x < MousePos.x) && (AllowRightSlide))){
								// Below the threshold the row follows the pointer by the signed
								// offset.
								GameMaster.Instance.SlideItemsInRow(ClickedSlider,-HorizontalDist, false);
							}
						}
					}
				}
			}
			
		} else if(MouseUp){
			// On release, a drag that was not committed returns its row or bar to offset 0.
			if(ClickedSlider > -1){
				if(ClickedSliderType == RowSlider.SliderTypes.Normal){
					GameMaster.Instance.SlideItemsInRow(ClickedSlider,0,false);
				} else {
					GameMaster.Instance.SlideNewItemBar(0);
				}
			}
			ClickedSlider = -1;
		}
					
		
	}
}
