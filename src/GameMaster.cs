/*
 * Runs a falling-block matching board of 4 columns by 8 rows held in BoardMatrix, where new items
 * enter the top row and fall toward row 0. Each FixedUpdate first waits until no item is moving
 * and the AnimationManager allows it. It then drops items into empty cells below them, flood-fills
 * connected same-type groups and destroys groups of three or more. Finally it spawns the previewed
 * items once a turn has been requested through PrepareToCreateItems, which row shifts call in
 * Slide mode and a cooldown timer calls in Time mode. Matches feed Score, Bonus and a Power meter
 * capped at 1000 that UsePower spends, while CheckHardness raises difficulty over time.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Exposes its board actions as public methods, and exposes itself through the static Instance.
/// </summary>
public class GameMaster : MonoBehaviour {

    public TutorialMaster TutorialMaster;
    public Transform ItemContainer;
    public Transform PowerParticlePoint;
    public UIManager UIManager;
	public AudioManager AudioManager;
	public AnimationManager AnimManager;
	public Item[] ItemPrefabs;
	public GameObject[] RowLights;
	public GameObject[] SpawnPoints;
	public GameObject[] RowSliders;
    public GameObject NextItemRowSlider;
    public NexItem[] NextItemPrefabs;
    public GameObject[] NextItemPoints;
    public GameObject MultiplierPrefab;
    public GameObject PowerParticlePrefab;

    /// <summary>
    /// Power added per destroyed group, computed once in Start from the player's saved multiplier
    /// and bonus.
    /// </summary>
    internal int PowerGainMultiplier;
    /// <summary>
    /// Number of bottom rows, counted upward from row 0, that UsePower clears.
    /// </summary>
    internal int BombLevel;
    /// <summary>
    /// Points per destroyed item. It starts at 1 and rises by one for each group of four or more,
    /// and is never lowered here.
    /// </summary>
    internal int Bonus = 1;
    internal bool AllowLockedItems;
    /// <summary>
    /// Recomputed by CheckHardness as 44 minus three per shape, e.g. 32 with four shapes and 20
    /// with eight.
    /// </summary>
    internal int LockItemDropChance;
	/// <summary>
	/// Set by PrepareToCreateItems and cleared after CreateNewItems runs; while it is set, Time
	/// mode's timer requests no further turn.
	/// </summary>
	internal bool CreateNewitemsNextTurn;
	internal bool isGameOver;
    internal static GameModeType StartedGameMode;
    /// <summary>
    /// Static, so it is read by whichever instance runs and must be set before Start uses it.
    /// </summary>
    internal static GameModeType GameMode;
    internal int TotalSlideCount;
    internal int TotalMatchCount;

    //internals
    internal int Score;

	/// <summary>
	/// Counts requested turns; in Slide mode it sets the difficulty in CheckHardness.
	/// </summary>
	private int CreateCount;
	/// <summary>
	/// Kept within 0 to 1000. A full meter at game over offers the bomb screen.
	/// </summary>
	private int Power;
	/// <summary>
	/// Items spawned per turn, 1 or 2; with 1, the second preview slot is ignored.
	/// </summary>
	private int MaxItemCreateCount = 2;
    private float LastItemCreatedTime;
    /// <summary>
    /// Seconds between turns in Time mode, lowered by CheckHardness toward 1.
    /// </summary>
    private float NewItemCooldown = 1.5f;
    /// <summary>
    /// Groups destroyed since the last PrepareToCreateItems, so chains over several match passes
    /// count as one turn's combo.
    /// </summary>
    private int ThisTurnDestroyedBlockCount;
    /// <summary>
    /// Exclusive upper bound for random item types, set by CheckHardness.
    /// </summary>
    private int MaxShapeCount;
    /// <summary>
    /// Column indices 0 to 3 and prefab indices of the pending items; location 2 is -1 when only
    /// one item was chosen.
    /// </summary>
    private int NextTurnItemLocation1;
    private int NextTurnItemLocation2;
    private int NextTurnItemType1;
    private int NextTurnItemType2;
    /// <summary>
    /// Preview objects shown for the pending items.
    /// </summary>
    private NexItem NextTurnItem1;
    private NexItem NextTurnItem2;

    //instance
	internal static GameMaster Instance = null;

	/// <summary>
	/// Indexed [column, row]. Row 0 is the bottom that items fall toward, and row 7 is where new
	/// items spawn. A null cell is empty.
	/// </summary>
	private Item[,] BoardMatrix = new Item[4,8];

    public enum GameModeType
    {
        Slide = 0,
        Time = 1,
        Tutorial = 2
    }

	/// <summary>
	/// A second instance logs an error and leaves Instance pointing at the first one.
	/// </summary>
	void Awake() {
        if (Instance) {
			Debug.LogError("There can be only one Game Instance");
		}
		else {
			Instance = this;
		}
	}
		
	/// <summary>
	/// Order matters here: CheckHardness must set MaxShapeCount before SelectNextTurnItems picks
	/// random types below it.
	/// </summary>
	void Start() {
        PlayerPref.UpdateXPRewards();
        // Example: a multiplier of 10 with a bonus of 5 gives 10 * 1.5 = 15 power per group; the
        // cast drops any fraction.
        PowerGainMultiplier = (int)(PlayerPref.PowerMultiplier * (1f + (PlayerPref.PowerMultiplierBonus / 10f)));
        BombLevel = PlayerPref.BomblLevel;

        TotalSlideCount = 0;
        TotalMatchCount = 0;
        isGameOver = false;
		LastItemCreatedTime = Time.timeSinceLevelLoad;

        CheckHardness();
        AnimationManager.WaitForAnimations(0.5f);

        // In the tutorial no random preview is chosen and no turn is requested here.
        if (GameMaster.GameMode != GameModeType.Tutorial) {
			SelectNextTurnItems();
            PrepareToCreateItems();
        }

  		UIManager.SetPowerSliderValue(Power);
        AudioManager.PlayGameMusic();
	}
		
	/// <summary>
	/// One step of the board cycle. Each stage runs only after the previous one has settled, so
	/// falling, matching and spawning do not overlap.
	/// </summary>
	void FixedUpdate() {
		if (isGameOver) return;

		//realiza o movimento para baixo apenas ao terminar uma jogada completa
		if (!IsThereMovingItem()) {
			// MoveItems returning false means nothing fell this step, so the board is at rest and
			// can be scanned for matches.
			if (AnimationManager.ReadyToMove() && !MoveItems()) {
				UpdateColliderAndLights();

                //verifica se tem matchs na matriz
                if (CheckForMatches() <= 0) {
					//solicitaçao de inserçao de blocos no inicio
					if (CreateNewitemsNextTurn) {
						if (AnimationManager.ReadyToMove()) {
							CreateNewItems();
							CreateNewitemsNextTurn = false;

                            // In Time mode the cooldown is measured from the moment the items
                            // actually spawned.
                            if (GameMaster.GameMode == GameModeType.Time) {
                                LastItemCreatedTime = Time.timeSinceLevelLoad;
                            }
                        }
					}
				}
			}
		}

        // Runs even while items move. Once the flag is set this stops, so at most one turn is
        // pending.
        if (GameMaster.GameMode == GameModeType.Time && !CreateNewitemsNextTurn) {
            if (Time.timeSinceLevelLoad > LastItemCreatedTime + NewItemCooldown) {
                PrepareToCreateItems();
            }
        }

        UpdateHUD();
		// Difficulty is re-evaluated every step, so Time mode follows elapsed time continuously.
		CheckHardness();
	}

	/// <summary>
	/// Public entry to MoveItem: drops one item into an empty cell directly below it and reports
	/// whether it did.
	/// </summary>
	public bool GetNextTargetToMove(int Col, int Row) {
		return MoveItem(Col, Row);
	}

	/// <summary>
	/// Drags the preview items down by AmountY from the y of the first preview point. A negative
	/// amount only sets the sliding animation, and 0 ends it.
	/// </summary>
	public void SlideNewItemBar(float AmountY) {
        if (NextTurnItem1 == null) return;

        if (AmountY >= 0) {
            NextTurnItem1.transform.position = new Vector3(NextTurnItem1.transform.position.x, NextItemPoints[0].transform.position.y - AmountY, 0);
            if (MaxItemCreateCount > 1 && NextTurnItem2) {
                NextTurnItem2.transform.position = new Vector3(NextTurnItem2.transform.position.x, NextItemPoints[0].transform.position.y - AmountY, 0);
            }
		}

		if (AmountY == 0) {
			NextTurnItem1.AnimateSlide(false);
            if (MaxItemCreateCount > 1 && NextTurnItem2 != null) {
                NextTurnItem2.AnimateSlide(false);
            }
		}
		else {
			NextTurnItem1.AnimateSlide(true);
            if (MaxItemCreateCount > 1 && NextTurnItem2 != null) {
                NextTurnItem2.AnimateSlide(true);
            }
        }
	}

    /// <summary>
    /// Offsets every item of a row horizontally by AmountX from its column's spawn point. With
    /// ChangeOnlyAnimateState set, only the slide animation flag changes; AmountX of 0 turns that
    /// animation off.
    /// </summary>
    public void SlideItemsInRow(int Row, float AmountX, bool ChangeOnlyAnimateState) {
		//desliza os blocos em uma determinada linha
		for (int icolumn = 0; icolumn < BoardMatrix.GetLength(0); icolumn++) {
			if (BoardMatrix[icolumn, Row] != null) {
                if (!ChangeOnlyAnimateState) {
                    BoardMatrix[icolumn, Row].transform.position = new Vector3(SpawnPoints[icolumn].transform.position.x + AmountX, RowLights[Row].transform.position.y, 0);
                }
				if (AmountX == 0) {
					BoardMatrix[icolumn, Row].AnimateSlide(false);
				}
				else {
					BoardMatrix[icolumn, Row].AnimateSlide(true);
				}
			}
		}
	}

	/// <summary>
	/// Rotates a row one cell left with wrap-around, so the item in column 0 ends in the last
	/// column. Example: [A,B,C,D] becomes [B,A,C,D], then [B,C,A,D], then [B,C,D,A].
	/// </summary>
	public void ShiftRowToLeft(int Row) {
		int ColumnMax = BoardMatrix.GetLength(0) - 1;
		Item TempItem;
		
		//inicia a animaçao do primedo bloco da linha que desaparecera e reaparecera no lado oposto
		if (BoardMatrix[0, Row] != null) {
			int itemIndex = BoardMatrix[0, Row].GetItemIndex();

			Item blink01 = (Item)Instantiate(ItemPrefabs[itemIndex], BoardMatrix[0, Row].transform.position, Quaternion.identity);
			blink01.AnimateHideLeft();
			Destroy(blink01.gameObject, 0.2f);

            Item blink02 = (Item)Instantiate(ItemPrefabs[itemIndex], 
									  new Vector3(SpawnPoints[ColumnMax].transform.position.x + 2.5f, BoardMatrix[0, Row].transform.position.y,
								      0), Quaternion.identity);

			blink02.AnimateAppearLeft();
			Destroy(blink02.gameObject, 0.2f);
			BoardMatrix[0, Row].DisappearForSeconds(0.2f);
		}

		//shift na matriz
		for (int icolumn = 0; icolumn < ColumnMax; icolumn++) {
			// Each swap marks the right-hand item to glide one cell left. The carried item is
			// snapped to the next cell, so only the wrapping item jumps instead of gliding.
			TempItem = BoardMatrix[icolumn, Row];
			
			BoardMatrix[icolumn, Row] = BoardMatrix[icolumn + 1, Row];
			if (BoardMatrix[icolumn, Row] != null) {
				BoardMatrix[icolumn, Row].ColIndex = icolumn;
				BoardMatrix[icolumn, Row].TargetPosition = new Vector3(SpawnPoints[icolumn].transform.position.x, RowLights[Row].transform.position.y, 0);
				BoardMatrix[icolumn, Row].MoveVertical = false;
				BoardMatrix[icolumn, Row].Moving = true;
			}
			
			BoardMatrix[icolumn + 1, Row] =  TempItem;
			if (BoardMatrix[icolumn + 1, Row] != null) {
				BoardMatrix[icolumn + 1, Row].ColIndex = icolumn + 1;
				BoardMatrix[icolumn + 1, Row].transform.position = new Vector3(SpawnPoints[icolumn + 1].transform.position.x, RowLights[Row].transform.position.y, 0);
			}
		}

        // In Slide mode every shift counts as a move, so it requests the next turn's items.
        if (GameMaster.GameMode == GameModeType.Slide) {
            PrepareToCreateItems();
        }

        AudioManager.PlaySlide();
    }

	/// <summary>
	/// Mirror of ShiftRowToLeft: the item in the last column wraps to column 0, so [A,B,C,D]
	/// becomes [D,A,B,C].
	/// </summary>
	public void ShiftRowToRight(int Row) {
		int ColumnMax = BoardMatrix.GetLength(0) - 1;
		Item TempItem;
		//inicia a animaçao do primedo bloco da linha que desaparecera e reaparecera no lado oposto
		if (BoardMatrix[ColumnMax,Row]) {
			int itemIndex = BoardMatrix[ColumnMax,Row].GetItemIndex();

			Item blink01 = (Item)Instantiate(ItemPrefabs[itemIndex], BoardMatrix[ColumnMax,Row].transform.position, Quaternion.identity);
			blink01.AnimateHideRight();
			Destroy(blink01.gameObject, 0.2f);

			Item blink02 = (Item)Instantiate(ItemPrefabs[itemIndex], 
				                              new Vector3(SpawnPoints[0].transform.position.x - 2.5f, BoardMatrix[ColumnMax,Row].transform.position.y, 
				                                          0), Quaternion.identity);
			blink02.AnimateAppearRight();
			Destroy(blink02.gameObject, 0.2f);
			BoardMatrix[ColumnMax, Row].DisappearForSeconds(0.2f);
		}
		
		//shifta na matriz
		for (int icolumn = ColumnMax; icolumn > 0; icolumn--) {
            TempItem = BoardMatrix[icolumn,Row];

			BoardMatrix[icolumn,Row] = BoardMatrix[icolumn-1,Row];
			if (BoardMatrix[icolumn,Row] != null) {
				BoardMatrix[icolumn,Row].ColIndex = icolumn;
				BoardMatrix[icolumn,Row].TargetPosition = new Vector3(SpawnPoints[icolumn].transform.position.x, RowLights[Row].transform.position.y, 0);
				BoardMatrix[icolumn,Row].MoveVertical = false;
				BoardMatrix[icolumn,Row].Moving = true;
			}
			
			BoardMatrix[icolumn-1,Row] =  TempItem;
			if (BoardMatrix[icolumn-1,Row] != null) {
                BoardMatrix[icolumn-1,Row].ColIndex = icolumn - 1;
				BoardMatrix[icolumn-1,Row].transform.position = new Vector3(SpawnPoints[icolumn-1].transform.position.x, RowLights[Row].transform.position.y, 0);

            }
		}

        if (GameMaster.GameMode == GameModeType.Slide) {
            PrepareToCreateItems();
        }

        AudioManager.PlaySlide();
    }

    /// <summary>
    /// Starts a new turn. It counts the turn for difficulty, flags the spawn outside the tutorial,
    /// gives animations 0.25 seconds and resets the per-turn group count so combos start over.
    /// </summary>
    public void PrepareToCreateItems() {
		CreateCount++;

		if (GameMaster.GameMode != GameModeType.Tutorial) {
			CreateNewitemsNextTurn = true;
		}

        AnimationManager.WaitForAnimations(0.25f);
        ThisTurnDestroyedBlockCount = 0;
    }

	/// <summary>
	/// True while any item on the board has its Moving flag set; FixedUpdate holds all board logic
	/// until this is false.
	/// </summary>
	public bool IsThereMovingItem() {
		for (int iRow = 0; iRow < BoardMatrix.GetLength(1); iRow++) {
			if (IsThereMovingItemOnRow(iRow))
				return true;
		}
		return false;
	}

	public bool IsThereMovingItemOnRow(int row) {
		for (int iColumn = 0; iColumn < BoardMatrix.GetLength(0); iColumn++) {
			if (BoardMatrix[iColumn, row] != null && BoardMatrix[iColumn, row].Moving) {
				return  true;
			}
		}
		return false;
	}

	/// <summary>
	/// Turns each row's light and slider on when the row holds a resting item. Within a row, the
	/// last occupied column in scan order decides, and an empty row is off.
	/// </summary>
	private void UpdateColliderAndLights() {
        bool nextSliderWasUpdated = false;

		for (int iRow = 0; iRow < BoardMatrix.GetLength(1); iRow++) {
			bool SetLightActive = false;
			for (int iColumn = 0; iColumn < BoardMatrix.GetLength(0); iColumn++) {
				if (BoardMatrix[iColumn, iRow] != null && !isGameOver) {
					if (BoardMatrix[iColumn, iRow].Moving) {
						SetLightActive = false;
                    }
					else {
						SetLightActive = true;
					}
				}
			}

			RowLights[iRow].SetActive(SetLightActive);
            RowSliders[iRow].SetActive(SetLightActive);

            // The first row above row 0 that is off decides the size: the next-item slider starts
            // above the row below it. If no such row exists, the slider sits above the top row.
            if (!SetLightActive && !nextSliderWasUpdated && iRow > 0) {
                UpdateNextItemRowSliderSize((iRow - 1));
                nextSliderWasUpdated = true;
            }
        }

        if (!nextSliderWasUpdated) {
            UpdateNextItemRowSliderSize(BoardMatrix.GetLength(1)-1);
        }

        // At game over every row counts as off above, and this slider is hidden as well.
        NextItemRowSlider.SetActive(!isGameOver);
    }

    /// <summary>
    /// Stretches the next-item slider from the top edge of the given row's slider up to world y 8.
    /// Example: a row slider centred at y 3 with height 1 gives height 8 - 3 - 0.5 = 4.5 and centre
    /// 8 - 2.25 = 5.75, spanning 3.5 to 8.
    /// </summary>
    private void UpdateNextItemRowSliderSize(int row) {
        Transform nextItemRowSliderTransform = NextItemRowSlider.transform;
        Transform rowSliderTransform = RowSliders[row].transform;

        float yScale = 8 - (rowSliderTransform.position.y) - (rowSliderTransform.localScale.y / 2);
        nextItemRowSliderTransform.localScale = new Vector3(nextItemRowSliderTransform.localScale.x, yScale, nextItemRowSliderTransform.localScale.z);

        float targetYPos = 8 - (yScale / 2);
        nextItemRowSliderTransform.position = new Vector3(nextItemRowSliderTransform.position.x, targetYPos, nextItemRowSliderTransform.position.z);
    }

    /// <summary>
    /// Row 0 is skipped since nothing lies below it. A moved item is flagged Moving, so it falls at
    /// most one row per call, and FixedUpdate repeats the call until nothing moves.
    /// </summary>
    private bool MoveItems() {
		//verifica se os blocos podem ser movidos para frente
		bool moved = false;
		for (int iRow = 1; iRow < BoardMatrix.GetLength(1); iRow++) {
			for (int iColumn = 0; iColumn < BoardMatrix.GetLength(0); iColumn++) {
				if (MoveItem(iColumn, iRow)) {
					moved = true;
				}
			}
		}
		return moved;
	}

	/// <summary>
	/// Only resting items fall. The matrix entry and RowIndex change at once, while the object
	/// glides to the lower row light's y.
	/// </summary>
	private bool MoveItem(int Col, int Row) {
		bool moved = false;
		if (BoardMatrix[Col,Row] != null) {
			if (!BoardMatrix[Col,Row].Moving) {
				if (Row > 0)
				{
					if(!BoardMatrix[Col,Row-1]) {
						BoardMatrix[Col,Row].TargetPosition = new Vector3(BoardMatrix[Col,Row].transform.position.x, RowLights[Row-1].transform.position.y, 0);
						BoardMatrix[Col,Row].MoveVertical = true;
						
						BoardMatrix[Col,Row].Moving = true;
						BoardMatrix[Col,Row].RowIndex = Row-1;
						BoardMatrix[Col,Row-1] = BoardMatrix[Col,Row];
						BoardMatrix[Col,Row] = null;
						moved = true;
						}
					}
				}
			}
		return moved;
	}

    public void ClearNextTurnItems() {
        //destrói os preview itens
        if (NextTurnItem1 != null) {
            Destroy(NextTurnItem1.gameObject);
        }
        if (NextTurnItem2 != null) {
            Destroy(NextTurnItem2.gameObject);
        }
    }

    /// <summary>
    /// Sets the pending items to given columns and types instead of random ones; the second is used
    /// only when two items spawn per turn.
    /// </summary>
    public void CreateNextTurnItems(int Location1, int Location2, int Type1, int Type2) {
        ClearNextTurnItems();

        //cria novos preview itens
        NextTurnItemLocation1 = Location1;
        NextTurnItemType1 = Type1;
        NextTurnItem1 = (NexItem)Instantiate(NextItemPrefabs[NextTurnItemType1], NextItemPoints[NextTurnItemLocation1].transform.position, Quaternion.identity);

        if (MaxItemCreateCount > 1) {
            NextTurnItemLocation2 = Location2;
            NextTurnItemType2 = Type2;
            NextTurnItem2 = (NexItem)Instantiate(NextItemPrefabs[NextTurnItemType2], NextItemPoints[NextTurnItemLocation2].transform.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so columns run 0 to 3 and types 0 to
    /// MaxShapeCount - 1. The second column is redrawn until it differs from the first, so the two
    /// items never share a spawn cell.
    /// </summary>
    private void SelectNextTurnItems() {
        ClearNextTurnItems();

        NextTurnItemLocation1 = UnityEngine.Random.Range(0, 4);
        NextTurnItemType1 = UnityEngine.Random.Range(0, MaxShapeCount);
        NextTurnItem1 = (NexItem)Instantiate(NextItemPrefabs[NextTurnItemType1], NextItemPoints[NextTurnItemLocation1].transform.position, Quaternion.identity);

        NextTurnItemLocation2 = -1;
        if (MaxItemCreateCount > 1) {
            NextTurnItemLocation2 = UnityEngine.Random.Range(0, 4);
            while (NextTurnItemLocation1 == NextTurnItemLocation2) {
                NextTurnItemLocation2 = UnityEngine.Random.Range(0, 4);
            }
            NextTurnItemType2 = UnityEngine.Random.Range(0, MaxShapeCount);
            NextTurnItem2 = (NexItem)Instantiate(NextItemPrefabs[NextTurnItemType2], NextItemPoints[NextTurnItemLocation2].transform.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Spawns the pending items into the top row, or ends the game if a target cell there is still
    /// occupied. Because &amp;&amp; binds tighter than ||, the test reads as: first cell taken, or
    /// (two items, a second column, and that cell taken).
    /// </summary>
    public void CreateNewItems() {
		int LastRow = BoardMatrix.GetLength(1) - 1;

		if (BoardMatrix[NextTurnItemLocation1, LastRow] != null || MaxItemCreateCount > 1 && NextTurnItemLocation2 > -1 && BoardMatrix[NextTurnItemLocation2, LastRow] != null) {
			PrepareGameOver();
		}
		else {
			BoardMatrix[NextTurnItemLocation1, LastRow] = (Item)Instantiate(ItemPrefabs[NextTurnItemType1], SpawnPoints[NextTurnItemLocation1].transform.position, Quaternion.identity);

			// ColIndex and RowIndex are set to the matrix cell the new item occupies.
			BoardMatrix[NextTurnItemLocation1, LastRow].transform.parent = ItemContainer;
			BoardMatrix[NextTurnItemLocation1, LastRow].ColIndex = NextTurnItemLocation1;
			BoardMatrix[NextTurnItemLocation1, LastRow].RowIndex = LastRow;

			if (MaxItemCreateCount > 1 && NextTurnItemLocation2 > -1) {
				BoardMatrix[NextTurnItemLocation2, LastRow] = (Item)Instantiate(ItemPrefabs[NextTurnItemType2], SpawnPoints[NextTurnItemLocation2].transform.position, Quaternion.identity);

				BoardMatrix[NextTurnItemLocation2, LastRow].transform.parent = ItemContainer;
				BoardMatrix[NextTurnItemLocation2, LastRow].ColIndex = NextTurnItemLocation2;
				BoardMatrix[NextTurnItemLocation2, LastRow].RowIndex = LastRow;
			}

			// The next pending items are picked at once, so outside the tutorial a preview is
			// always on show.
			if (GameMaster.GameMode != GameModeType.Tutorial) {
				SelectNextTurnItems();
			}
		}
	}

    /// <summary>
    /// Recursive flood fill that gives MatchVal to every item linked to (Col, Row) through
    /// same-type neighbours above, below, left or right, and returns the group's size. The label
    /// check stops an item from being counted twice. Example: three equal items in an L shape
    /// return 3.
    /// </summary>
    private int ProcessAdjacentsItems(int Col, int Row, int MatchVal, bool TriggerParticle) {
		int result = 1;
		BoardMatrix[Col,Row].TempMatchValue = MatchVal;
        BoardMatrix[Col,Row].TriggerPowerParticle = TriggerParticle;

        if (Row > 0)
		{
			if (BoardMatrix[Col, Row - 1] && BoardMatrix[Col, Row - 1].ItemType == BoardMatrix[Col, Row].ItemType)
			{
                if (BoardMatrix[Col, Row - 1].TempMatchValue != MatchVal) {
                    result += ProcessAdjacentsItems(Col, Row - 1, MatchVal, TriggerParticle);
                }
			}
		}

		if (Col > 0)
		{
			if (BoardMatrix[Col - 1, Row] && BoardMatrix[Col - 1, Row].ItemType == BoardMatrix[Col, Row].ItemType) {
                if (BoardMatrix[Col - 1, Row].TempMatchValue != MatchVal) {
                    result += ProcessAdjacentsItems(Col - 1, Row, MatchVal, TriggerParticle);
                }
			}
		}

		if (Row < BoardMatrix.GetLength(1) - 1)
		{
			if (BoardMatrix[Col, Row + 1] && BoardMatrix[Col, Row + 1].ItemType == BoardMatrix[Col, Row].ItemType) {
                if (BoardMatrix[Col, Row + 1].TempMatchValue != MatchVal) {
					result += ProcessAdjacentsItems(Col, Row + 1, MatchVal, TriggerParticle);
				}
			}
		}

		if (Col < BoardMatrix.GetLength(0) - 1)
		{
			if (BoardMatrix[Col + 1, Row] && BoardMatrix[Col + 1, Row].ItemType == BoardMatrix[Col, Row].ItemType) {
                if (BoardMatrix[Col + 1, Row].TempMatchValue != MatchVal) {
					result += ProcessAdjacentsItems(Col + 1, Row, MatchVal, TriggerParticle);
				}
			}
		}
		
		return result;
	}

	/// <summary>
	/// Scans resting items bottom-up, and each unlabelled item starts a flood fill with a fresh
	/// label. MatchVal rises for every resting item, so labels never repeat within one pass, while
	/// 0 still means unlabelled.
	/// </summary>
	private int CheckForMatches() {
		List<int> DestroyList = new List<int>();
		int MatchVal = 1, AdjacentMatches = 0;

        for (int iRow = 0; iRow < BoardMatrix.GetLength(1); iRow++)
        {
            for (int iColumn = 0; iColumn < BoardMatrix.GetLength(0); iColumn++)
			{
				if (BoardMatrix[iColumn, iRow] != null && !BoardMatrix[iColumn, iRow].Moving) {
					if (BoardMatrix[iColumn, iRow].TempMatchValue == 0) {
                        // The first group of a turn plays no power particle; later groups in the
                        // same pass or turn do.
                        bool TriggerTileParticle = DestroyList.Count > 0 || ThisTurnDestroyedBlockCount > 0;
						AdjacentMatches = ProcessAdjacentsItems(iColumn, iRow, MatchVal, TriggerTileParticle);

                        // A group of 3 or more is destroyed; a group of 4 or more also raises
                        // Bonus.
                        if (AdjacentMatches > 2) {
							DestroyList.Add(MatchVal);

							if (AdjacentMatches > 3) {
								Bonus++;
                                GameObject BonusParticle = (GameObject)Instantiate(MultiplierPrefab, BoardMatrix[iColumn, iRow].transform.position, Quaternion.identity);
                                Destroy(BonusParticle, 1f);
                                AudioManager.PlayBonus();
							}
						}
					}
					MatchVal++;
				}
			}
		}

		// Power is earned only for combos of at least two groups in a turn. Example: one group now
		// after one earlier gives 1 + 1 > 1 and adds 1 * PowerGainMultiplier, while a lone first
		// group gives nothing.
		if (DestroyList.Count > 0 && DestroyList.Count + ThisTurnDestroyedBlockCount > 1) {
            int powerEarned = (DestroyList.Count * PowerGainMultiplier);
            Power += powerEarned;
			Power = Mathf.Min(Power, 1000);
            UIManager.SetPowerSliderValue(Power);
			AudioManager.PlayPowerGain();
		}

        if (DestroyList.Count > 0) {
			// Gives the destroy animations 0.25 seconds before items fall into the gaps.
			AnimationManager.WaitForAnimations(0.25f);
            ThisTurnDestroyedBlockCount += DestroyList.Count;
			TotalMatchCount += DestroyList.Count;
		}

		DestroyMatchs(DestroyList);

        return DestroyList.Count;
	}

    /// <summary>
    /// Destroys resting items whose label is in DestroyList, then clears labels and particle flags
    /// on every remaining item so the next pass starts unlabelled.
    /// </summary>
    private void DestroyMatchs(List<int> DestroyList) {
        if (DestroyList.Count > 0) {
            AudioManager.PlayTile();
        }

        bool gameOverPossible = false;

        //destroy
        for (int iRow = 0; iRow < BoardMatrix.GetLength(1); iRow++) {
            for (int iColumn = 0; iColumn < BoardMatrix.GetLength(0); iColumn++) {
                if (BoardMatrix[iColumn, iRow] != null && !BoardMatrix[iColumn, iRow].Moving) {
                    if (DestroyList.Contains(BoardMatrix[iColumn, iRow].TempMatchValue)) {
                        DestroyItem(iColumn, iRow, true);
                    }
                }
                if (BoardMatrix[iColumn, iRow] != null) {
                    BoardMatrix[iColumn, iRow].TempMatchValue = 0;
                    BoardMatrix[iColumn, iRow].TriggerPowerParticle = false;
                    // Set whenever any item survives; false means the board is now empty.
                    gameOverPossible = true;
                }
            }
        }

        //if there is no new items to be created next frame
        if (!gameOverPossible && !CreateNewitemsNextTurn && GameMaster.GameMode == GameModeType.Slide) {
            // In Slide mode, an empty board with no turn pending requests the next items directly
            // rather than waiting for a shift.
            PrepareToCreateItems();
        }
    }

	/// <summary>
	/// A locked item only loses its lock and stays on the board, yet it still scores when GainScore
	/// is set. Each scoring call adds Bonus points, e.g. 3 items at Bonus 2 give 6.
	/// </summary>
	private void DestroyItem(int Col, int Row, bool GainScore) {
		if (BoardMatrix[Col,Row] != null) {

			if (BoardMatrix[Col,Row].Locked) {
				BoardMatrix[Col,Row].DisableLock();
                BoardMatrix[Col,Row].AnimateUnlock();
			}
			else {
                // This flag was set by ProcessAdjacentsItems during the current match pass.
                if (BoardMatrix[Col,Row].TriggerPowerParticle) {
                    Instantiate(PowerParticlePrefab, BoardMatrix[Col,Row].transform.position, Quaternion.identity);
                }

                int itemIndex = BoardMatrix[Col,Row].GetItemIndex();
				Item blink01 = (Item)Instantiate(ItemPrefabs[itemIndex], BoardMatrix[Col,Row].transform.position, Quaternion.identity);
				blink01.AnimateDestroy();
				Destroy(blink01.gameObject, 0.5f);
				Destroy(BoardMatrix[Col, Row].gameObject);
				BoardMatrix[Col, Row] = null;
			}
				
			if (GainScore) {
				Score += (1 * Bonus);
			}
		}
	}

    private void UpdateHUD() {
        this.UIManager.SetScoreText(Score);
        this.UIManager.SetBonusText(Bonus);
    }

    /// <summary>
    /// Spends power, clamped to 0..1000, then clears every item in rows 0 to BombLevel - 1 without
    /// score; locked items there only lose their lock.
    /// </summary>
    public void UsePower(int Amount) {
		Power = Mathf.Clamp(Power - Amount, 0, 1000);
		for (int t = 0; t < BombLevel; t++) {
			for (int iColumn = 0; iColumn < BoardMatrix.GetLength(0); iColumn++) {
				if (BoardMatrix[iColumn,t] != null) {
					DestroyItem(iColumn, t, false);
				}
			}
		}
        UIManager.SetPowerSliderValue(Power);
        AudioManager.PlayUsePower();

        if (GameMaster.GameMode == GameModeType.Tutorial) {
            UpdateTutorial();
        }
    }

	/// <summary>
	/// Slide mode scales by turns played and Time mode by seconds since level load. More turns or
	/// time add shapes and allow locked items.
	/// </summary>
	private void CheckHardness() {
		if (GameMaster.GameMode == GameModeType.Slide) {
			if (CreateCount > 500)
				MaxShapeCount = 8;
			else if (CreateCount > 250)
				MaxShapeCount = 7;
			else if (CreateCount > 90)
				MaxShapeCount = 6;
			else if (CreateCount > 30)
				MaxShapeCount = 5;
			else
				MaxShapeCount = 4;
			
			AllowLockedItems = CreateCount > 60;
		}
		else if (GameMaster.GameMode == GameModeType.Time) {
			float gameTime = Time.timeSinceLevelLoad;
			// Counts whole two-minute periods, e.g. 250 seconds gives 2 and a cooldown of 1.5 -
			// 0.2 = 1.3 seconds. From 600 seconds on, the cooldown stays at 1.
			float twoMinutePeriods = (int)(gameTime / 120);

			if (gameTime > 360)
				MaxShapeCount = 8;
			else if (gameTime > 240)
				MaxShapeCount = 7;
			else if (gameTime > 120)
				MaxShapeCount = 6;
			else if (gameTime > 30)
				MaxShapeCount = 5;
			else
				MaxShapeCount = 4;

			// The first 90 seconds spawn one item per turn.
			if (gameTime > 90)
				MaxItemCreateCount = 2;
			else
				MaxItemCreateCount = 1;

			AllowLockedItems = gameTime > 60;

			NewItemCooldown = Mathf.Max(1.5f - (twoMinutePeriods / 10), 1);
		}
		else {
			// The tutorial keeps four shapes and no locks, and MaxItemCreateCount keeps its
			// current value.
			MaxShapeCount = 4;
			AllowLockedItems = false;
        }

        LockItemDropChance = 44 - (MaxShapeCount * 3);
    }

    /// <summary>
    /// Plays the game-over animation on every item. With a full 1000 power the bomb screen is
    /// offered; otherwise the game ends.
    /// </summary>
    private void PrepareGameOver() {
        AudioManager.PlayGameOver();
        for (int iRow = 0; iRow < BoardMatrix.GetLength(1); iRow++) {
            for (int iColumn = 0; iColumn < BoardMatrix.GetLength(0); iColumn++) {
                if (BoardMatrix[iColumn, iRow] != null) {
                    BoardMatrix[iColumn, iRow].AnimateGameOver(true);
                }
            }
        }

        isGameOver = true;

        if (Power == 1000) {
            UIManager.ShowUseBombScreen();
        }
        else {
            GameOver();
        }
    }

    /// <summary>
    /// Undoes PrepareGameOver's animation and flag, so FixedUpdate runs the board again.
    /// </summary>
    public void RemoveGameOver() {
        for (int iRow = 0; iRow < BoardMatrix.GetLength(1); iRow++) {
            for (int iColumn = 0; iColumn < BoardMatrix.GetLength(0); iColumn++) {
                if (BoardMatrix[iColumn, iRow] != null) {
                    BoardMatrix[iColumn, iRow].AnimateGameOver(false);
                }
            }
        }

        isGameOver = false;
    }


	/// <summary>
	/// isGameOver is set before UpdateColliderAndLights, so every row light, row slider and the
	/// next-item slider turn off.
	/// </summary>
	public void GameOver() {
		isGameOver = true;
		UpdateColliderAndLights();
		UIManager.ShowScoreScreen();
	}

    public void UpdateTutorial() {
        if (GameMode == GameModeType.Tutorial) {
            TutorialMaster.UpdateTutorialStage();
        }
    }

    /// <summary>
    /// Cell text for PrintMatrix: the item type padded with spaces, or Empty for a null cell.
    /// </summary>
    private string GetItemPrintChar(int Col, int Row) {
		if (BoardMatrix[Col,Row]) {
			return " " + BoardMatrix[Col,Row].ItemType + " ";
		}
		else { //se o item for null
			return " Empty ";
		}
	}

	/// <summary>
	/// Logs the board with the spawn row first and row 0 last.
	/// </summary>
	public void PrintMatrix() {

		print(GetItemPrintChar(0,7)+GetItemPrintChar(1,7)+GetItemPrintChar(2,7)+GetItemPrintChar(3,7));
		print(GetItemPrintChar(0,6)+GetItemPrintChar(1,6)+GetItemPrintChar(2,6)+GetItemPrintChar(3,6));
		print(GetItemPrintChar(0,5)+GetItemPrintChar(1,5)+GetItemPrintChar(2,5)+GetItemPrintChar(3,5));
		print(GetItemPrintChar(0,4)+GetItemPrintChar(1,4)+GetItemPrintChar(2,4)+GetItemPrintChar(3,4));
		print(GetItemPrintChar(0,3)+GetItemPrintChar(1,3)+GetItemPrintChar(2,3)+GetItemPrintChar(3,3));
		print(GetItemPrintChar(0,2)+GetItemPrintChar(1,2)+GetItemPrintChar(2,2)+GetItemPrintChar(3,2));
		print(GetItemPrintChar(0,1)+GetItemPrintChar(1,1)+GetItemPrintChar(2,1)+GetItemPrintChar(3,1));
		print(GetItemPrintChar(0,0)+GetItemPrintChar(1,0)+GetItemPrintChar(2,0)+GetItemPrintChar(3,0));
	}

	/// <summary>
	/// Fills all four columns of row 5 with the prefab at index 2, each placed at its column's
	/// spawn point.
	/// </summary>
	private void CreateStartItems() {
		//preenche uma linha na matriz em tempo de execuçao
		BoardMatrix[0,5] = (Item)Instantiate(ItemPrefabs[2], SpawnPoints[0].transform.position, Quaternion.identity);
		BoardMatrix[1,5] = (Item)Instantiate(ItemPrefabs[2], SpawnPoints[1].transform.position, Quaternion.identity);
		BoardMatrix[2,5] = (Item)Instantiate(ItemPrefabs[2], SpawnPoints[2].transform.position, Quaternion.identity);
		BoardMatrix[3,5] = (Item)Instantiate(ItemPrefabs[2], SpawnPoints[3].transform.position, Quaternion.identity);
	}
}
