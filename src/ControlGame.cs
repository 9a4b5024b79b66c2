/*
 * Runs one play session of a letter-grid word game. It builds or restores a GameCore grid and
 * creates one ImageQuad for every occupied cell. Update turns touch drags into cell selections,
 * and on release it removes a matched word, records a bonus word, or vibrates the selection. A
 * removal triggers gravity (vertical, then horizontal), shadow rebuilding and a delayed check that
 * reshuffles the grid through GameReset when no word can be removed. The hint, magnifier and reset
 * buttons spend item counts or gold through ControlMain and share the magnifier state
 * (magnifiterNo, magnifiterCount). Progress goes to small files under
 * Application.persistentDataPath, and GameStart replays it through GameRecover when the saved
 * level matches the current one.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine.Purchasing;


/// <summary>
/// Scene component that owns the grid visuals and input for a level; nothing in Update acts until
/// GameStart or GameRecover has set isStart, game and quads.
/// </summary>
public class ControlGame : MonoBehaviour
{
	// Canvas
	public GameObject canvasAnimation1;
	public GameObject canvasAnimation2;

	// Other
	public GameObject controlSound;
	/// <summary>
	/// Taken from controlMain in Awake; every item count, gold payment, level and unlock query goes
	/// through it.
	/// </summary>
	private ControlMain control;
	/// <summary>
	/// Cell size in pixels, 130 by default; GameStart and GameRecover replace it with the largest
	/// square that fits the grid, and scale is derived from it.
	/// </summary>
	private Vector2 size = new Vector2 (130.0f, 130.0f);
	/// <summary>
	/// Ratio of the cell size to the 130-pixel baseline, applied to shadows so they shrink with the
	/// cells.
	/// </summary>
	private float scale;
	/// <summary>
	/// GameNext and GameLevelUp compare level + 1 with chapter * 10, so the chapter bounds which
	/// levels can follow on directly.
	/// </summary>
	private int chapter;
	public GameObject imageShop;
	public GameObject imageGold;
	public GameObject preGold;
	public GameObject preCanvas;

	// Canvas
	public GameObject controlMain;
	public GameObject canvasButtonBack;
	public GameObject canvasButtonShop;
	public GameObject canvasGame;
	public GameObject canvasQuad;
	public GameObject canvasGameText;
	public GameObject canvasBonusWord;

	// Game Object
	public GameObject gameObjectBonus;
	public GameObject buttonReset;
	public GameObject buttonWatch;
	public GameObject buttonHint;
	public GameObject buttonBonusWord;
	public GameObject buttonBonusWord2;
	public GameObject buttonMagnifier;
	public GameObject buttonWatchVideo;

	// Prefabs
	public GameObject preQuad;
	public GameObject preShadow1;
	public GameObject preShadow2;
	public GameObject textBonusCount;
	public GameObject textBonusCount2;
	public GameObject imageUnbelievable;
	public GameObject imageItem;

	/// <summary>
	/// Vertical space kept free below the grid; MoveBottomButton and ResetBottomButton shift it
	/// together with the bottom buttons, and the grid size and shadow positions are computed from
	/// it.
	/// </summary>
	private float shadowY = 206f;
	/// <summary>
	/// Starting values only; GameStart sets height and width from the word lengths and then reads
	/// the final size back from GameCore.
	/// </summary>
	private int height = 8;      
	private int width = 7;          
	/// <summary>
	/// Vertical shift passed to every quad and subtracted again in MousePositionToDataPosition, so
	/// touches map onto the same cells that are drawn.
	/// </summary>
	private float quadOffset = -200f;     
	private bool isStart;      
	/// <summary>
	/// Cell where the current drag began, or null when no drag is in progress;
	/// MousePositionToDataPosition rejects or clamps off-grid touches depending on it.
	/// </summary>
	private Point touchStart;              
	private Point touchNow;
	/// <summary>
	/// End cell of the selection seen on the previous frame, kept so SetSelectOnce fires only when
	/// the end cell changes.
	/// </summary>
	private Point lastPoint;
	private GameCore game;
	private GameObject layerTop;
	private GameObject layerBottom;
	private GameObject[] layers;
	/// <summary>
	/// Word list that hint and magnifier code index by word number; it holds the same Word objects
	/// that GameStart receives.
	/// </summary>
	private List<Word> wordsNo;
	private List<Word> listString;
	/// <summary>
	/// Word strings of the level; its Count sizes completeSave in GameSave.
	/// </summary>
	private List<string> listComplete;
	/// <summary>
	/// Bonus words collected on the current level, persisted as one space-separated line.
	/// </summary>
	private List<string> listBonusWords;
	private List<ImageQuad> quads;
	private ImageShadow2 shadow2;
	private List<ImageShadow1> shadows;
	private CanvasGameText gameText;
	/// <summary>
	/// Delay in seconds before ShowCanRemoveNow refreshes the removable-word indicators.
	/// </summary>
	readonly private float disableTime = 0.2f;
	private int goldsCount;
	/// <summary>
	/// Horizontal shift that centres the grid: half a cell times GameCore's horizontal offset. It
	/// is applied to quads and shadows and removed again when mapping touches.
	/// </summary>
	private float canvasQuadOffset;
	private bool isShowBonus;
	private bool isShowWord;
	private bool isShowShop;
	/// <summary>
	/// True while a drag is held past its first frame; each button handler ignores clicks while it
	/// is set.
	/// </summary>
	private bool isOperate;
	private bool isWin;
	/// <summary>
	/// Mirrors of the saved state; GameSave fills and writes them, and GameStart and GameRecover
	/// read them back.
	/// </summary>
	private GameCore gameSave;
	private bool[] completeSave;
	private int levelSave;
	/// <summary>
	/// Number of hints spent on the current magnifier word, replayed on recovery and reset to 0
	/// when that word is cleared.
	/// </summary>
	private int hintCountSave; 
	private int magnifiterCountSave; 
	/// <summary>
	/// True when the level being played is the newest unlocked one; only then are bonus words
	/// accepted.
	/// </summary>
	private bool isNew;
	private bool isAllComplete;
	private int bonusWordsCount;
	/// <summary>
	/// Bonus words needed for the next payout; starts at 5 and grows in PlayAnimationBonusWords.
	/// </summary>
	private int bonusNeedCount;
	private int bonusGold;
	/// <summary>
	/// End cells of a magnifier word that is being removed automatically.
	/// </summary>
	private Point start;
	private Point end;
	/// <summary>
	/// Set while a magnifier word removes itself; it blocks release handling and the item buttons
	/// until ClearAutoMove runs 1.5 s after MagnifiterRemove.
	/// </summary>
	private bool isAutoMove;
	/// <summary>
	/// Seconds without a touch; after 20 s the magnifier button jiggles and the timer restarts.
	/// </summary>
	private float noOperateTime;
	/// <summary>
	/// Selection length on the previous held frame, compared with the new length to choose between
	/// the select and deselect sounds.
	/// </summary>
	private int selectCountNow;
	private bool isRemoveQuad;
	private bool touchFlag;
	/// <summary>
	/// Selection length on the last held frame, used at release to choose an animated or an instant
	/// hide of the selection text.
	/// </summary>
	private int selectCount;
	/// <summary>
	/// Word number being revealed by the magnifier, or -1 for none; magnifiterCount is the index of
	/// the last revealed letter, -1 before the first.
	/// </summary>
	private int magnifiterNo = -1;
	private int magnifiterCount = -1;
	/// <summary>
	/// Vertical room for the grid, recomputed in GameStart and GameRecover before the cell size is
	/// chosen.
	/// </summary>
	private float sizeOffset = 1080f;
	/// <summary>
	/// Word number that ShowCanRemoveNow shows as removable whatever the prediction says; -1 means
	/// none.
	/// </summary>
	private int invokeCanRemove = -1;

	/// <summary>
	/// Registers each button listener once; all the GameObject references used here come from the
	/// inspector.
	/// </summary>
	void Awake()
	{ 
		listBonusWords = new List<string> ();
		magnifiterNo = -1;
		magnifiterCount = -1;
		control = controlMain.GetComponent<ControlMain> ();
		gameText = canvasGameText.GetComponent<CanvasGameText> ();
		// Opens the bonus-word panel after refilling it from listBonusWords. The click is ignored
		// while a drag is held.
		buttonBonusWord.GetComponent<Button> ().onClick.AddListener (()=> {
			if(!IsOperate())
			{
				control.PlaySoundClick();
				canvasBonusWord.GetComponent<CanvasBonusWord>().ClearTextBonusWords();
				foreach(string a in listBonusWords)
				{
					canvasBonusWord.GetComponent<CanvasBonusWord>().AddTextBonusWords(a);
				}
				canvasBonusWord.GetComponent<CanvasBonusWord>().MovePlane();
				canvasBonusWord.GetComponent<CanvasBonusWord>().Show();
				SetIsShowBonus(true);
			}
		});
		// Spends a free reset if one is left; otherwise pays 50 gold, or opens the shop with
		// canvasGame as the return target. Ignored during a drag or while a magnifier word is
		// removing itself.
		buttonReset.GetComponent<Button> ().onClick.AddListener (() => {
			if(!IsOperate() && !isAutoMove)
			{
				control.PlaySoundClick();
				if(control.GetResetCount() > 0)
				{
					// The count is decremented, shown and saved before GameReset, so the change
					// survives even if the reshuffle takes a while.
					control.SetResetCount(control.GetResetCount() - 1);
					buttonReset.GetComponent<ButtonReset>().SetCount(control.GetResetCount());
					control.SaveResetCount(control.GetResetCount());
					GameReset();
					controlSound.GetComponent<ControlSound>().PlayShuffleLetters();
				}
				else
				{
					if(control.GetGold() >= 50)
					{
						control.Pay(50);
						GameReset();	
						controlSound.GetComponent<ControlSound>().PlayShuffleLetters();
					}
					else
					{
						control.SetPreviousCanvas(canvasGame);
						control.ShowCanvasShop();	
					}
				}
			}
		});
		// Hint: a free hint if one is left, otherwise 75 gold, otherwise the shop. hintCountSave
		// counts the hints spent on the current word so GameRecover can replay them. GameSave at
		// the end runs in all three branches.
		buttonHint.GetComponent<Button> ().onClick.AddListener (() => {
			if(!IsOperate() && !isAutoMove)
			{
				control.PlaySoundClick();
				if(control.GetHintCount() > 0)
				{
					control.SetHintCount(control.GetHintCount() - 1);
					buttonHint.GetComponent<ButtonHint>().SetCount(control.GetHintCount());
					control.SaveHintCount(control.GetHintCount());
					// magnifiterNo is passed by reference, so the hint can choose the word that
					// the magnifier then keeps following.
					canvasGameText.GetComponent<CanvasGameText>().ShowCompleteWordHint(wordsNo, game.GetCanRemoveCount(), ref magnifiterNo);
					hintCountSave++;
					controlSound.GetComponent<ControlSound>().PlayHintThunder();
				}
				else
				{	
					if(control.GetGold() >= 75)
					{
						control.Pay(75);
						canvasGameText.GetComponent<CanvasGameText>().ShowCompleteWordHint(wordsNo, game.GetCanRemoveCount(), ref magnifiterNo);
						hintCountSave++;
						controlSound.GetComponent<ControlSound>().PlayHintThunder();
					}
					else
					{
						control.SetPreviousCanvas(canvasGame);
						control.ShowCanvasShop();		
					}
				}
				GameSave();
			}
		});
		// Magnifier: a free one if left, otherwise 100 gold, otherwise the shop. Each use reveals
		// one more letter of the magnifier word, and the use that reveals the last letter removes
		// the word automatically.
		buttonMagnifier.GetComponent<Button> ().onClick.AddListener (() => {
			if(!IsOperate() && !isAutoMove)
			{
				control.PlaySoundClick();
				if(control.GetMagnifierCount() > 0)
				{						
					control.SetMagnifierCount(control.GetMagnifierCount() - 1);
					buttonMagnifier.GetComponent<ButtonMagnifier>().SetCount(control.GetMagnifierCount());
					control.SaveMagnifierCount(control.GetMagnifierCount());
					ShowQuadMagnifier(wordsNo, game.GetCanRemoveCount());
					magnifiterCountSave++;
					controlSound.GetComponent<ControlSound>().PlayHint();
				}
				else
				{
					if(control.GetGold() >= 100)
					{
						control.Pay(100);
						ShowQuadMagnifier(wordsNo, game.GetCanRemoveCount());
						magnifiterCountSave++;
						controlSound.GetComponent<ControlSound>().PlayHint();
					}
					else
					{
						control.SetPreviousCanvas(canvasGame);
						control.ShowCanvasShop();	
					}
				}
				GameSave();
			}
		});
		// Shows a rewarded video only when one has loaded. The reward and close handlers are
		// subscribed after the show call, and RemoveWatchEvent removes both when the video closes,
		// so repeated clicks do not pile up subscriptions.
		buttonWatchVideo.GetComponent<Button> ().onClick.AddListener (() => {
			Debug.Log("Show Reward----->");
			control.PlaySoundClick();
			if(GameAds.Instance.GetReloadedRewarded())
			{
				GameAds.Instance.Show_RewardedVideo(2);
				GameAds.OnWatchVideoGiftEvent += WatchVideoReward;
				GameAds.OnWatchVideoGiftCloseEvent += RemoveWatchEvent;
			}
		});
	}

	/// <summary>
	/// Close handler: unsubscribes itself and the reward handler.
	/// </summary>
	private void RemoveWatchEvent () {
		GameAds.OnWatchVideoGiftEvent -= WatchVideoReward;
		GameAds.OnWatchVideoGiftCloseEvent -= RemoveWatchEvent;
	}

	public void ActiveWatchVideoButton()
	{
		buttonWatchVideo.SetActive(true);
	}

	/// <summary>
	/// Grants one magnifier, one hint and one reset, refreshes the three button counters, and hides
	/// the video button until ActiveWatchVideoButton shows it again.
	/// </summary>
	public void WatchVideoReward()
	{
		control.SetMagnifierCount(control.GetMagnifierCount() + 1);
		control.SetHintCount(control.GetHintCount() + 1);
		control.SetResetCount(control.GetResetCount() + 1);
		buttonMagnifier.GetComponent<ButtonMagnifier> ().SetCount (control.GetMagnifierCount ());
		buttonHint.GetComponent<ButtonHint> ().SetCount (control.GetHintCount ());
		buttonReset.GetComponent<ButtonReset> ().SetCount (control.GetResetCount ());
		buttonWatchVideo.SetActive(false);
	}

	/// <summary>
	/// Per-frame input loop, active only after a game has started and while no bonus, word or shop
	/// panel is open. A held touch rebuilds the selection; a frame without a held touch handles a
	/// pending release once, then clears all drag state.
	/// </summary>
	void Update ()
	{
		// Cleared every frame, so the magnifier repaint at the end runs only on the frame in which
		// a word was removed.
		isRemoveQuad = false;
		if(isStart && !isShowBonus && !isShowWord && !isShowShop)
		{
			if(Input.touchCount > 0)
			{
				// Began, Moved and Stationary count as held, so Ended or Canceled on touch 0 is
				// what triggers the release branch.
				touchFlag = (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary || Input.GetTouch(0).phase == TouchPhase.Began);
			}
			else
			{
				touchFlag = false;
			}
			// Set the mode: down, hold and up
			if (touchFlag)
			{
				noOperateTime = 0f;
				// Hold
				if(touchStart != null)
				{
					// touchStart is still null on the first held frame, so isOperate becomes true
					// only from the second frame of a drag.
					isOperate = true;
				}
				// The selection is cleared and applied again on every held frame instead of being
				// updated in place.
				game.ClearStartAndEnd();
				ClearSelectQuad();
				// Returns null when the first touch lands outside the grid; touchStart then stays
				// null and the next frame tries again.
				Point p = MousePositionToDataPosition();		
				if (touchStart == null)
				{
					touchStart = p;
				}
				if (touchStart != null)
				{
					touchNow = p;
				}
				if (touchStart != null && touchNow != null)
				{
					// GameCore derives the selected line from the two end cells; GetSelectPoints
					// returns its cells, which are then highlighted.
					game.GetStartAndEnd(touchStart, touchNow);
					List<Point> points = game.GetSelectPoints();
					SetSelectQuad(points);
					selectCount = points.Count;
					// A longer selection plays the select sound and a shorter one the deselect
					// sound; for example, growing from 3 to 4 cells calls PlayLetterSelects(4).
					if(points.Count != selectCountNow && points.Count > 0)
					{
						if(points.Count > selectCountNow)
						{
							selectCountNow = points.Count;
							controlSound.GetComponent<ControlSound>().PlayLetterSelects(points.Count);
						}
						else
						{
							selectCountNow = points.Count;
							controlSound.GetComponent<ControlSound>().PlayLetterDeselects(points.Count);
						}
					}
					gameText.SetSelectText(game.GetString());
					
					// 判断lastPoint是否是最后一个
					if(points.Count > 0)
					{
						// The end cell is compared by row and column, so SetSelectOnce fires once
						// per new end cell rather than on every frame.
						Point last = points[points.Count - 1];
						if(lastPoint == null)
						{
							lastPoint = last;
							SetSelectOnce(lastPoint);
						}
						else if(lastPoint.i != last.i || lastPoint.j != last.j)
						{
							lastPoint = last;
							SetSelectOnce(lastPoint);
						}
					}
				}
			}
			else
			{
				// Release or idle frame: the sound counter restarts and the idle timer advances.
				selectCountNow = 0;
				noOperateTime += Time.deltaTime;
				// 20秒没操作，提示
				if(noOperateTime > 20f)
				{
					buttonMagnifier.GetComponent<ButtonMagnifier>().PlayAnimation();
					controlSound.GetComponent<ControlSound>().PlayHintJiggle();
					noOperateTime = 0f;
				}
				isOperate = false;
				// Release
				if(!isAutoMove && game.start != null && game.end != null && game.GetString().Length > 1)
				{
					// CompareString fills no with the number of the matched word.
					int no = -1;
					// The order matters. CheckRemoveWord runs first, then ResetQuadsData copies
					// word numbers and letter indices into the quads while the word is still on
					// the grid, and only then does RemoveWord clear the cells. RemoveQuads and
					// MoveQuads find quads by those copied values.
					if(game.CompareString(ref no))
					{
						game.CheckRemoveWord(no);
						ResetQuadsData();
						game.RemoveWord();
						RemoveQuads(no);
						// Vertical gravity moves the quads at once and horizontal gravity follows
						// 0.5 s later through GameHorizontalMove; with nothing to drop, the
						// horizontal move happens immediately.
						if(game.HasVerticalMove())
						{
							game.GravityVerticalMove();
							MoveQuads();
							Invoke("GameHorizontalMove", 0.5f);
						}
						else
						{
							game.GravityHorizontalMove();
							MoveQuads();
						}
						// Removing the magnifier word clears the magnifier. Otherwise
						// CheckNowCanRemove reshuffles until the magnifier word can still be
						// removed.
						if(no == magnifiterNo)
						{
							ClearQuadMagnifiter();
						}
						else
						{
							CheckNowCanRemove();
						}
						isRemoveQuad = true;
						// The removed word's number is passed so its indicator stays shown even
						// though it is gone from the prediction.
						ShowCanRemove(disableTime, no);
						ResetShadow();
					}
					else if(!isAllComplete && isNew && control.CompareListBonusWord(game.GetString()))
					{
						// 检查已收集单词
						if(CompareListBonusWords(game.GetString()))
						{
							// A bonus word that was already collected only shakes the letters and
							// the selection text.
							buttonBonusWord.GetComponent<ButtonBonusWord>().PlayAnimation();
							SelectShake(game.GetSelectPoints());
							gameText.PlayAnimationShake();
						}
						else
						{
							// 收集新字词
							if(control.GetLevel() == control.GetUnlock())
							{
								// New bonus words are counted and saved only on the newest
								// unlocked level; the letters fly toward the bonus button in
								// either case.
								bonusWordsCount++;
								listBonusWords.Add(game.GetString());
								// When the count reaches bonusNeedCount, SetTextBonusCount
								// disables the bonus button and schedules the payout animations
								// itself.
								if(bonusWordsCount >= bonusNeedCount)
								{
									SetTextBonusCount();
									controlSound.GetComponent<ControlSound>().PlaySoundFound();
								}
								else
								{
									SetTextBonusCount();
									controlSound.GetComponent<ControlSound>().PlaySoundFound();
								}
								SaveBonusWordsCount(bonusWordsCount);
								SaveListBonusWords();
							}
							List<Point> points = game.GetSelectPoints();
							CollectSelectQuad(points);
						}
					}
					else
					{
						// 震动
						gameText.PlayAnimationVibration();
						// Neither a board word nor an accepted bonus word: the selection vibrates
						// along its own direction.
						SelectVibration(game.GetSelectPoints());					
					}
				}
				// Drag state is cleared on every frame without a held touch, whether or not a
				// release was handled.
				touchStart = null;
				touchNow = null;
				lastPoint = null;
				ClearSelectQuad();
				game.ClearStartAndEnd();
				// A selection of one cell hides its text instantly; longer ones use the animated
				// hide.
				if(selectCount > 1)
				{
					gameText.HideSelectText();	
				}
				else
				{
					gameText.HideSelectTextNow();	
				}
				// The win check runs after the release handling, so the removal that clears the
				// board ends the game on the same frame.
				if(game.IsWin())
				{
					isStart = false;
					GameWin();
				}
				if(isRemoveQuad)
				{
					RefreshShowQuadMagnifier();
				}
			}
		}
		else
		{
			// While a panel is open or no game is running, isOperate is forced false so the
			// buttons stay usable.
			isOperate = false;
		}
	}

	/// <summary>
	/// Copies the word number (no) and letter index (l) of the cell under each live quad into that
	/// quad; these pairs are how MoveQuads and RemoveQuads find the quad that belongs to a letter.
	/// </summary>
	public void ResetQuadsData()
	{
		if (quads != null)
		{
			foreach (ImageQuad quad in quads)
			{
				if (quad != null && quad.IsCanOperate())
				{
					Point dataPosition = quad.GetDataPosition();
					quad.SetNo(game.data[dataPosition.i, dataPosition.j].no);
					quad.SetL(game.data[dataPosition.i, dataPosition.j].l);
				}
			}
		}
	}

	public bool IsOperate()
	{
		return isOperate;
	}

	public void SetIsShowBonus(bool flag)
	{
		isShowBonus = flag;
	}

	public void SetIsShowWord(bool flag)
	{
		isShowWord = flag;
	}

	public void SetIsShowShop(bool flag)
	{
		isShowShop = flag;
	}

	/// <summary>
	/// Plays the vibration sound, then vibrates each selected quad. The direction is horizontal
	/// when the first and last points share row index i: (2,1) to (2,4) is horizontal, (1,3) to
	/// (4,3) vertical. An empty selection only plays the sound.
	/// </summary>
	public void SelectVibration(List<Point> points)
	{
		controlSound.GetComponent<ControlSound>().PlaySoundVibration();
		if(points.Count > 0)
		{
			bool isHorizontal = (points[0].i == points[points.Count - 1].i);
			foreach (Point point in points)
			{
				foreach (ImageQuad quad in quads)
				{
					if (quad != null && quad.IsCanOperate())
					{
						Point dataPosition = quad.GetDataPosition();
						if (dataPosition.i == point.i && dataPosition.j == point.j)
						{
							if(isHorizontal)
							{
								quad.HorizontalVibration();
							}			
							else
							{
								quad.VerticalVibration();
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Shakes every live quad under the given points and plays the shake sound once.
	/// </summary>
	public void SelectShake(List<Point> points)
	{
		controlSound.GetComponent<ControlSound>().PlaySoundShake();
		foreach (Point point in points)
		{
			foreach (ImageQuad quad in quads)
			{
				if (quad != null && quad.IsCanOperate())
				{
					Point dataPosition = quad.GetDataPosition();
					if (dataPosition.i == point.i && dataPosition.j == point.j)
					{
						quad.SetModeShake();			
					}
				}
			}
		}
	}

	#region Game Start and Stop

	/// <summary>
	/// Called by name through Invoke 0.5 s after a vertical drop; GameReset and GameStopNow cancel
	/// it.
	/// </summary>
	public void GameHorizontalMove()
	{
		game.GravityHorizontalMove();
		MoveQuads();	
	}

	/// <summary>
	/// Stores the chapter and forwards it to the word text canvas.
	/// </summary>
	public void SetChapters(int i)
	{
		chapter = i;
		canvasGameText.GetComponent<CanvasGameText> ().SetChapters(chapter);
	}

	/// <summary>
	/// Reveals the next letter of the magnifier word. On the first call the word is list[no].no;
	/// magnifiterCount then advances and the quad at points[magnifiterCount] turns red. When the
	/// count reaches the last letter index (3 for a four-letter word, so on the fourth call), the
	/// word is removed from the game data at once and from the screen 0.5 s later.
	/// </summary>
	public void ShowQuadMagnifier(List<Word> list, int no)
	{
		bool isComplete = false;
		if (magnifiterNo == -1)
		{
			magnifiterNo = list[no].no;
		}	
		magnifiterCount++;
		// Cell positions are fetched again on every call because gravity and reshuffles move the
		// word between calls.
		List<Point> points = game.GetCanRemovePoints (magnifiterNo);
		foreach (ImageQuad quad in quads)
		{
			if (quad != null && quad.IsCanOperate())
			{
				Point dataPosition = quad.GetDataPosition();
				if(dataPosition.i == points[magnifiterCount].i && dataPosition.j == points[magnifiterCount].j)
				{
					quad.SetRed();
					PlayItemAnimation(quad.transform.position);
				}
			}
		}
		
		if (magnifiterCount == list[magnifiterNo].word.Length - 1)
		{
			// The first and last cells become the selection ends, so GameCore removes the word as
			// if the player had dragged it.
			start = points[0];
			end = points[points.Count - 1];
			isAutoMove = true;
			game.GetStartAndEnd(start, end);
			game.CheckRemoveWord(magnifiterNo);
			ResetQuadsData();
			game.RemoveWord();
			Invoke("MagnifiterRemove", 0.5f);	
			isComplete = true;
		}
		// On completion GameSave is asked to clear the saved magnifier state, so a reload does not
		// replay hints for a word that is already gone.
		GameSave(isComplete);
	}

	/// <summary>
	/// Same reveal step without the item animation or a save, used by GameRecover to rebuild the
	/// saved magnifier progress.
	/// </summary>
	public void ShowQuadMagnifierWithoutAnimation(List<Word> list, int no)
	{
		if (magnifiterNo == -1)
		{
			magnifiterNo = list[no].no;
		}	
		magnifiterCount++;
		List<Point> points = game.GetCanRemovePoints (magnifiterNo);
		foreach (ImageQuad quad in quads)
		{
			if (quad != null && quad.IsCanOperate())
			{
				Point dataPosition = quad.GetDataPosition();
				if(dataPosition.i == points[magnifiterCount].i && dataPosition.j == points[magnifiterCount].j)
				{
					quad.SetRed();
				}
			}
		}
		
		if (magnifiterCount == list[magnifiterNo].word.Length - 1)
		{
			start = points[0];
			end = points[points.Count - 1];
			isAutoMove = true;
			game.GetStartAndEnd(start, end);
			game.CheckRemoveWord(magnifiterNo);
			ResetQuadsData();
			game.RemoveWord();
			Invoke("MagnifiterRemove", 0.5f);	
		}
	}

	/// <summary>
	/// After tiles move, repaints the magnifier: every live quad turns white, then the cells at
	/// indices magnifiterCount down to 0 of the current positions turn red. With a count of 2,
	/// indices 2, 1 and 0 are painted; with -1 only the whitening happens.
	/// </summary>
	public void RefreshShowQuadMagnifier()
	{
		if(magnifiterNo != -1)
		{
			int number = magnifiterCount;
			if (quads != null)
			{
				foreach (ImageQuad quad in quads)
				{
					if (quad != null && quad.IsCanOperate())
					{
						quad.SetWhite();	
					}
				}
			}
			List<Point> points = game.GetCanRemovePoints (magnifiterNo);
			while(number > -1)
			{
				foreach (ImageQuad quad in quads)
				{
					if (quad != null && quad.IsCanOperate())
					{
						Point dataPosition = quad.GetDataPosition();
						if(dataPosition.i == points[number].i && dataPosition.j == points[number].j)
						{
							quad.SetRed();
						}
					}
				}
				number--;
			}	
		}
	}

	/// <summary>
	/// Runs 0.5 s after the last magnifier letter. The word is already gone from the game data, so
	/// this flies its tiles away, clears the magnifier, applies gravity and ends the auto-move 1.5
	/// s later.
	/// </summary>
	public void MagnifiterRemove()
	{
		RemoveQuads(magnifiterNo);
		ShowCanRemove(disableTime, magnifiterNo);
		ClearQuadMagnifiter();
		if(game.HasVerticalMove())
		{
			game.GravityVerticalMove();
			MoveQuads();
			Invoke("GameHorizontalMove", 0.5f);
		}
		else
		{
			game.GravityHorizontalMove();
			MoveQuads();
		}
		Invoke("ClearAutoMove", 1.5f);
		ResetShadow();
	}

	/// <summary>
	/// Reveals a whole word by calling ShowQuadMagnifier until magnifiterCount reaches its last
	/// letter index; that final call starts the automatic removal. The loop also stops if the count
	/// is back at -1.
	/// </summary>
	public void HintRemove()
	{
		int no = game.GetCanRemoveCount();
		if(magnifiterNo == -1)
		{
			magnifiterNo = no;
		}
		magnifiterCount = -1;
		while(magnifiterCount < wordsNo[magnifiterNo].word.Length - 1)
		{
			ShowQuadMagnifier(wordsNo, no);
			if(magnifiterCount == -1)
			{
				break;
			}
		}	
	}

	/// <summary>
	/// Rebuilds the column shadows from the predicted state after both gravity passes. The local
	/// width and length shadow the fields and receive the floor extent from HasBottomValue, while
	/// this.width is still the grid width. Columns with a bottom value keep or gain a shadow and
	/// the others lose theirs.
	/// </summary>
	public void ResetShadow()
	{
		bool oldShadowExsits = false;
		int width = 0;
		int length = 0;
		GameCore gameClone = GetGameNextStatus();
		bool[] bottom = gameClone.HasBottomValue(ref width, ref length);		
		if (shadow2 != null)
		{
			shadow2.SetLength(width, length, size.x, shadowY, scale, canvasQuadOffset);	
		}
		for (int i = 0; i < bottom.Length; i++)
		{
			if(bottom[i])
			{
				if(shadows != null)
				{
					// Every existing shadow is re-offset on each pass, so the whole row follows
					// changes of canvasQuadOffset.
					foreach (ImageShadow1 item in shadows)
					{										
						if (item != null)
						{
							item.ResetHorizontalOffset(this.width, size.x, shadowY, canvasQuadOffset);
						}
						if(item != null && item.GetDataPosition() == i)
						{
							oldShadowExsits = true;
						}
					}
					if(oldShadowExsits)
					{
						oldShadowExsits = false;
					}
					else
					{
						GameObject obj = Instantiate(preShadow1);
						obj.GetComponent<RectTransform>().SetParent(canvasQuad.transform);
						obj.GetComponent<RectTransform>().localScale = new Vector3(scale, scale, scale);
						obj.GetComponent<ImageShadow1>().SetDataPosition(i, this.width, size.x, shadowY, canvasQuadOffset);
						obj.GetComponent<ImageShadow1>().Display();
						shadows.Add(obj.GetComponent<ImageShadow1>());
					}
				}
			}
			else
			{
				if(shadows != null)
				{
					foreach (ImageShadow1 item in shadows)
					{			
						if(item != null && item.GetDataPosition() == i)
						{
							item.Destroy();
						}
					}
				}
			}
			// SetFirst runs for all shadows after every column is processed.
			if(shadows != null)
			{
				foreach (ImageShadow1 item in shadows)
				{			
					if(item != null)
					{	
						item.SetFirst();
					}
				}
			}
		}
	}

	/// <summary>
	/// Spawns a one-shot item effect at a world position on the first animation canvas.
	/// </summary>
	public void PlayItemAnimation(Vector3 position)
	{
		GameObject obj = Instantiate(imageItem);
		obj.transform.SetParent(canvasAnimation1.transform);
		obj.transform.position = position;
		obj.SetActive(true);
		obj.GetComponent<ImageItem>().Play();
	}

	/// <summary>
	/// While a magnifier word is active, reshuffles until that word is removable. The first check
	/// uses the predicted post-gravity state; later checks read game directly, because GameReset
	/// has already settled the grid.
	/// </summary>
	public void CheckNowCanRemove()
	{
		if(magnifiterNo != -1)
		{
			GameCore gameTemp = GetGameNextStatus();
			bool[] cr = gameTemp.FindCanRemove();
			while(!cr[magnifiterNo])
			{
				GameReset();
				cr = game.FindCanRemove();
			}
		}
	}

	/// <summary>
	/// Returns a clone of the game with both gravity passes applied, so predictions never change
	/// the live grid.
	/// </summary>
	public GameCore GetGameNextStatus()
	{
		GameCore gameTemp = game.GameClone();
		gameTemp.GravityVerticalMove();
		gameTemp.GravityHorizontalMove();
		return gameTemp;
	}

	/// <summary>
	/// Turns every live quad white and forgets the magnifier word together with the hint and
	/// magnifier counters and the auto-removal ends.
	/// </summary>
	public void ClearQuadMagnifiter()
	{
		if (quads != null)
		{
			foreach (ImageQuad quad in quads)
			{
				if (quad != null && quad.IsCanOperate())
				{
					quad.SetWhite();	
				}
			}
		}
		magnifiterNo = -1;
		magnifiterCount = -1;
		magnifiterCountSave = 0;
		hintCountSave = 0;
		start = null;
		end = null;
	}

	public void ClearAutoMove()
	{
		isAutoMove = false;
	}

	/// <summary>
	/// Destroys every quad still present; the list itself is kept.
	/// </summary>
	public void ClearQuads()
	{
		if (quads != null)
		{
			foreach (ImageQuad quad in quads)
			{
				if (quad != null)
				{
					quad.DestroyQuad(); 
				}
			}
		}	
	}

	/// <summary>
	/// Destroys the floor shadow and every column shadow; shadow2 is set to null so ResetShadow
	/// skips it until a new one exists.
	/// </summary>
	public void ClearShadows()
	{
		if (shadow2 != null)
		{
			Destroy(shadow2.gameObject);
			shadow2 = null;
		}
		if (shadows != null)
		{
			foreach (ImageShadow1 item in shadows)
			{			
				if(item != null)
				{	
					item.Destroy();
				}
			}
		}
	}

	/// <summary>
	/// Destroys the top, bottom and per-row sorting canvases.
	/// </summary>
	public void ClearLayers()
	{
		if (layerTop != null)
		{
			Destroy(layerTop);
		}
		if (layerBottom != null)
		{
			Destroy(layerBottom);
		}
		if (layers != null)
		{
			foreach (GameObject item in layers)
			{			
				Destroy(item);
			}
		}
	}

	/// <summary>
	/// Builds a new level, or hands over to GameRecover when the save belongs to this level. Word
	/// placement is retried until the layout meets size, crossing and removability limits, or until
	/// one second has passed, in which case the last layout is kept.
	/// </summary>
	public void GameStart (List<Word> list)
	{
		DateTime startTime = System.DateTime.Now;	
		DateTime endTime = System.DateTime.Now;	
		TimeSpan ts = endTime - startTime;
		// wordsNo shares its Word objects with list, so the swaps below change the strings it sees
		// as well.
		wordsNo = new List<Word>();
		foreach(Word w in list)
		{
			wordsNo.Add(w);
		}
		// Sorts by word length, shortest first, by swapping word strings. Example
		// ["ABCD","AB","ABC"]: i=2 swaps slot 0 with slot 2 to give ["ABC","AB","ABCD"], then i=1
		// swaps slots 0 and 1 to give ["AB","ABC","ABCD"].
		for(int i = list.Count - 1; i >= 0; i--)
		{
			for(int j = 0; j < i; j++)
			{
				if(list[j].word.Length > list[i].word.Length)
				{
					SwapListWordValue(list, i, j);
				}
			}
		}
		controlSound.GetComponent<ControlSound>().PlayTileDrop();
		// Bonus words are offered only on the newest unlocked level, and never once every level is
		// complete.
		if(control.GetLevel() == control.GetUnlock())
		{
			isNew = true;
			buttonBonusWord.GetComponent<ButtonBonusWord>().Display();
		}
		else
		{	
			isNew = false;
			buttonBonusWord.GetComponent<ButtonBonusWord>().Disapper();
		}
		if(control.GetIsAllComplete())
		{
			isAllComplete = true;
			buttonBonusWord.GetComponent<ButtonBonusWord>().Disapper();
		}
		gameSave = LoadGameData();
		levelSave = LoadGameLevel();
		completeSave = LoadGameComplete();
		// A save is resumed only when its level equals the current one; a won level saves -1, so
		// it always starts fresh.
		if(levelSave == control.GetLevel() && gameSave != null)
		{
			GameRecover(list);
		}
		else
		{
			ResetCanvasQuad();
			buttonReset.GetComponent<ButtonReset>().SetCount(control.GetResetCount());
			buttonHint.GetComponent<ButtonHint>().SetCount(control.GetHintCount());
			buttonMagnifier.GetComponent<ButtonMagnifier>().SetCount(control.GetMagnifierCount());
			bonusWordsCount = LoadBonusWordsCount();
			bonusNeedCount = LoadBonusNeedCount();
			bonusGold = LoadBonusGold();
			canvasBonusWord.GetComponent<CanvasBonusWord>().SetTextBonusGold(bonusGold);
			listBonusWords = LoadListBonusWords();
			SetTextBonusCount();
			listString = new List<Word>();
			foreach(Word w in list)
			{
				listString.Add(w);
			}
			listComplete = new List<string> ();
			foreach (Word item in listString)
			{
				listComplete.Add (item.word);
			}
			canvasGameText.GetComponent<CanvasGameText> ().SetCompleteText(listComplete);
			// Total letter count picks the grid width: up to 50 letters gives 8, up to 70 gives 9,
			// more gives 10. Four words of 5, 6, 7 and 6 letters (24) give width 8.
			int length = 0;
			foreach(Word w in list)
			{
				length += w.word.Length;
			}
			if(length <= 50)
			{
				width = 8;
			}
			else if(length <= 70)
			{
				width = 9;
			}
			else
			{
				width = 10;
			}
			// From level 10 the height is width + 2. Below that it is the longest word plus one,
			// at least 8; a longest word of 9 gives height 10.
			if(control.GetLevel() >= 10)
			{
				height = width + 2;
			}
			else
			{
				int heightTemp = 0;
				foreach(Word w in list)
				{
					if(w.word.Length > heightTemp)
					{
						heightTemp = w.word.Length;
					}
				}
				if(heightTemp < 7)
				{
					heightTemp = 7;
				}
				height = heightTemp + 1;
			}
			// The default char is 0, which the rest of this code treats as an empty cell; each
			// status starts with word number and letter index -1.
			char[,] charData = new char[height, width];
			Status[,] statusData = new Status[height, width];
			for (int i = 0; i < height; i++)
			{
				for (int j = 0; j < width; j++)
				{
					statusData[i, j] = new Status(charData[i, j], -1, -1);
				}
			}
			game = new GameCore(statusData, listString, control.GetLevel());
			game.InsertWordsTest(-1);
			// goal is the minimum crossPoint value accepted. Example: level 50 with 10 words and
			// 55 letters uses the first branch, 10 * 3 / 4 = 7 by integer division.
			int goal;
			if(control.GetLevel() > 99)
			{
				if (game.words.Count > 10 && length >= 60)
				{
					goal = game.words.Count;
				}
				else
				{
					goal = game.words.Count * 3 / 4;
				}
			}
			else
			{
				if (game.words.Count > 8 && length >= 50)
				{
					goal = game.words.Count * 3 / 4;
				}
				else
				{
					goal = game.words.Count / 2;
				}
			}
			
			// Upper limit on how many words may be removable at once: 2 with fewer than 5 words,
			// otherwise 3.
			int canRemoveCount;
			if(list.Count < 5)
			{
				canRemoveCount = 2;
			}
			else
			{
				canRemoveCount = 3;
			}			
			int canRemoveCountNow = 0;
			// Small puzzles regenerate until there are enough crossings, the used width is at
			// least 5, the used height lies between the width and the width + 2, no more than
			// canRemoveCount words are removable, and CheckCanRemoves accepts the result.
			if(length <= 50)
			{
				bool[] boolTemp = game.FindCanRemove();
				foreach(bool b in boolTemp)
				{
					if(b)
					{
						canRemoveCountNow++;
					}
				}
				int valuesColumn = game.GetValuesHeight();
				int valuesRow = game.GetValuesWidth();	
				while(game.crossPoint < goal || valuesRow < 5 || canRemoveCountNow > canRemoveCount || valuesColumn < valuesRow || valuesColumn > valuesRow + 2 || game.CheckCanRemoves(boolTemp) == false)
				{
					game.InsertWordsTest(-1);
					endTime = System.DateTime.Now;
					TimeSpan timespan = endTime - startTime;
					if(timespan.TotalSeconds > 1)
					{
						Debug.Log("break");
						break;	
					}
					valuesRow = game.GetValuesWidth();
					valuesColumn = game.GetValuesHeight();
					canRemoveCountNow = 0;
					boolTemp = game.FindCanRemove();
					foreach(bool b in boolTemp)
					{
						if(b)
						{
							canRemoveCountNow++;
						}
					}
				}	
			}
			// Larger puzzles use the same limits except the minimum width of 5.
			if(length > 50)
			{
				bool[] boolTemp = game.FindCanRemove();
				foreach(bool b in boolTemp)
				{
					if(b)
					{
						canRemoveCountNow++;
					}
				}
				int valuesColumn = game.GetValuesHeight();
				int valuesRow = game.GetValuesWidth();	
				while(game.crossPoint < goal || valuesColumn < valuesRow || valuesColumn > valuesRow + 2 || canRemoveCountNow > canRemoveCount || game.CheckCanRemoves(boolTemp) == false)
				{
					game.InsertWordsTest(-1);
					endTime = System.DateTime.Now;
					TimeSpan timespan = endTime - startTime;
					if(timespan.TotalSeconds > 1)
					{
						Debug.Log("break");
						break;	
					}
					valuesColumn = game.GetValuesHeight();
					valuesRow = game.GetValuesWidth();
					canRemoveCountNow = 0;
					boolTemp = game.FindCanRemove();
					foreach(bool b in boolTemp)
					{
						if(b)
						{
							canRemoveCountNow++;
						}
					}
				}	
			}
			// From level 10 the grid is cut down, so the final height and width are read back from
			// GameCore.
			if(control.GetLevel() >= 10)
			{
				game.CutData();
			}
			this.height = game.GetHeight();
			this.width = game.GetWidth();	
			// Room for the grid is the canvas height minus shadowY and 85 pixels of margins, plus
			// the y position of the selection image. The cell size is the smaller of room / height
			// and 1040 / width; the latter is integer division, so width 9 gives 115 rather than
			// 115.5.
			sizeOffset = canvasGame.GetComponent<RectTransform>().sizeDelta.y - this.shadowY - 20.0f - 45.0f - 20.0f;
			sizeOffset += canvasGameText.GetComponent<CanvasGameText>().GetImageSelectPosition().y;
			float sizeRightOffset = 1040 / this.width;
			float sizeTempOffset = sizeOffset / this.height;
			if(sizeTempOffset < sizeRightOffset)
			{
				size = new Vector2(sizeTempOffset, sizeTempOffset);
			}
			else
			{
				size = new Vector2(sizeRightOffset, sizeRightOffset);
			}
			scale = this.size.x / 130f;
			// One canvas per row, sorted 4 + row index; layerTop sits one above the last row and
			// layerBottom at 3. Height 10 gives rows 4 to 13 and a top layer at 14.
			layers = new GameObject[height];
			for (int i = 0; i < layers.Length; i++)
			{
				layers[i] = Instantiate(preCanvas);
				layers[i].GetComponent<RectTransform>().SetParent(canvasQuad.transform);
				layers[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
				layers[i].GetComponent<RectTransform>().sizeDelta = canvasQuad.GetComponent<RectTransform>().sizeDelta;
				layers[i].GetComponent<Canvas>().sortingOrder = i + 4;
			}
			layerTop = Instantiate(preCanvas);
			layerTop.GetComponent<RectTransform>().SetParent(canvasQuad.transform);
			layerTop.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
			layerTop.GetComponent<RectTransform>().sizeDelta = canvasQuad.GetComponent<RectTransform>().sizeDelta;
			layerTop.GetComponent<Canvas>().sortingOrder = layers[layers.Length - 1].GetComponent<Canvas>().sortingOrder + 1;
			layerBottom = Instantiate(preCanvas);
			layerBottom.GetComponent<RectTransform>().SetParent(canvasQuad.transform);
			layerBottom.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
			layerBottom.GetComponent<RectTransform>().sizeDelta = canvasQuad.GetComponent<RectTransform>().sizeDelta;
			layerBottom.GetComponent<Canvas>().sortingOrder = 3;
			// Must run before the shadows and quads are created, since both take canvasQuadOffset.
			MoveQuadToCenter(size.x);
			quads = new List<ImageQuad>();
			shadows = new List<ImageShadow1>();
			int widthTemp = 0;
			int lengthTemp = 0;
			// The floor shadow spans the extent returned by HasBottomValue, and each column whose
			// bottom cell is filled gets its own shadow.
			bool[] bottom = game.HasBottomValue(ref widthTemp, ref lengthTemp);
			GameObject obj;
			obj = Instantiate(preShadow2);
			obj.GetComponent<RectTransform>().SetParent(canvasQuad.transform);
			obj.GetComponent<ImageShadow2>().SetLength(widthTemp, lengthTemp, size.x, shadowY, scale, canvasQuadOffset);
			shadow2 = obj.GetComponent<ImageShadow2>();
			for (int i = 0; i < bottom.Length; i++)
			{
				if(bottom[i])
				{
					obj = Instantiate(preShadow1);
					obj.GetComponent<RectTransform>().SetParent(canvasQuad.transform);
					obj.GetComponent<RectTransform>().localScale = new Vector3(scale, scale, scale);
					obj.GetComponent<ImageShadow1>().SetDataPosition(i, width, size.x, shadowY, canvasQuadOffset);
					obj.GetComponent<ImageShadow1>().Display();
					shadows.Add(obj.GetComponent<ImageShadow1>());
				}
			}			

			// Places the grid just above the floor shadow. target works out to -height * size / 2,
			// the bottom edge of a grid centred on zero (height 8 at size 130: 455 - 910 - 65 =
			// -520), so quadOffset puts that edge 2 px below shadowOffset.
			float baseOffset = canvasGame.GetComponent<RectTransform>().sizeDelta.y / 2f;
			float shadowOffset = -(baseOffset - this.shadowY) + 20.0f * scale;
			float quadOffsetTempEven = height / 2 * size.x - size.x / 2f;
			float quadOffsetTempOdd = height / 2 * size.x;
			float quadOffsetTemp;
			if (height % 2 == 0)
			{
				quadOffsetTemp = quadOffsetTempEven;
			}
			else
			{
				quadOffsetTemp = quadOffsetTempOdd;
			}
			float target = quadOffsetTemp - (height - 1) * size.x - size.x / 2f;
			this.quadOffset = shadowOffset - target - 2f;
			for (int i = 0; i < height; i++)
			{
				for (int j = 0; j < width; j++)
				{
					// One quad per non-empty cell, carrying its word number and letter index; each
					// quad starts in move mode 1 with speed 500 and acceleration 5000.
					if(game.data[i, j].c != 0)
					{
						obj = Instantiate(preQuad);
						obj.SetActive(true);
						obj.GetComponent<ImageQuad>().SetLayerTop(layerTop);
						obj.GetComponent<ImageQuad>().SetLayerBottom(layerBottom);
						obj.GetComponent<ImageQuad>().SetLayers(layers);
						obj.GetComponent<ImageQuad>().SetDataPosition(new Point(i, j));
						obj.GetComponent<ImageQuad>().SetSize(size);
						obj.GetComponent<ImageQuad>().SetOffset(this.quadOffset);
						obj.GetComponent<ImageQuad>().SetHeight(height);
						obj.GetComponent<ImageQuad>().SetWidth(width);
						obj.GetComponent<ImageQuad>().SetNo(game.data[i, j].no);
						obj.GetComponent<ImageQuad>().SetL(game.data[i, j].l);
						obj.GetComponent<ImageQuad>().SetHorizontalOffset(canvasQuadOffset);
						obj.GetComponent<ImageQuad>().CalculateTargetPosition();
						obj.GetComponent<ImageQuad>().SetPosition();
						obj.GetComponent<ImageQuad>().SetMoveMode(1);
						obj.GetComponent<ImageQuad>().SetSpeed(500.0f);
						obj.GetComponent<ImageQuad>().SetAcce(5000.0f);
						obj.GetComponent<ImageQuad>().SetText(game.data[i, j].c.ToString());
						obj.GetComponent<ImageQuad>().Show();
						quads.Add(obj.GetComponent<ImageQuad>());
					}
				}
			}
			isStart = true;
			isWin = false;
			// Schedules the first removable-word check; it runs after disableTime.
			ShowCanRemove(disableTime, -1);
			GameSave();
			endTime = System.DateTime.Now;
			Debug.Log((endTime - startTime).TotalSeconds);
		}
	}

	/// <summary>
	/// Parameterless wrapper so GameSave can be scheduled by name; RemoveQuads schedules it 1.5 s
	/// after a removal.
	/// </summary>
	public void GameSaveInvoke()
	{
		GameSave();
	}

	/// <summary>
	/// Persists the board, the level, the word-presence flags, the hint and magnifier counters, the
	/// horizontal offset and the magnifier word. completeSave[no] becomes true for every word that
	/// still has a letter on the board, and GameRecover reveals the entries left false. gameSave
	/// refers to the same GameCore as game.
	/// </summary>
	public void GameSave(bool clearNo = false)
	{
		if(game != null)
		{
			gameSave = game;
			levelSave = control.GetLevel();
			completeSave = new bool[listComplete.Count];
			for(int i = 0; i < height; i++)
			{
				for(int j = 0; j < width; j++)
				{
					if(gameSave.data[i, j].c != 0)
					{
						completeSave[gameSave.data[i, j].no] = true;
					}
				}
			}
			SaveGameData(gameSave);
			SaveGameLevel(levelSave);
			SaveGameComplete(completeSave);
			SaveHintCountSave(hintCountSave);
			SaveMagnifiterCountSave(magnifiterCountSave);
			SaveCanvasQuadOffset(canvasQuadOffset);
			SaveMagnifiterNoSave(magnifiterNo);
			// Once a magnifier word finishes, and until its removal has played out (isAutoMove),
			// the stored magnifier number and both hint counters are cleared, so a reload does not
			// replay hints for a word that is already gone.
			if(clearNo || isAutoMove)
			{
				ClearMagnifiterNoSave();
				SaveMagnifiterCountSave(0);
				SaveHintCountSave(0);
			}
			// After a win the saved level is replaced by -1, so the next GameStart builds a new
			// grid.
			if(isWin)
			{
				SaveGameLevel(-1);
			}
		}
	}

	/// <summary>
	/// Rebuilds the board from the saved GameCore with the same layout maths as GameStart, then
	/// replays the saved hints and magnifier letters without animation. The horizontal offset is
	/// read from file instead of recomputed.
	/// </summary>
	public void GameRecover(List<Word> list)
	{
		for(int i = list.Count - 1; i >= 0; i--)
		{
			for(int j = 0; j < i; j++)
			{
				if(list[j].word.Length > list[i].word.Length)
				{
					SwapListWordValue(list, i, j);
				}
			}
		}
		ResetCanvasQuad();
		buttonReset.GetComponent<ButtonReset>().SetCount(control.GetResetCount());
		buttonHint.GetComponent<ButtonHint>().SetCount(control.GetHintCount());
		buttonMagnifier.GetComponent<ButtonMagnifier>().SetCount(control.GetMagnifierCount());
		bonusWordsCount = LoadBonusWordsCount();
		bonusNeedCount = LoadBonusNeedCount();
		listBonusWords = LoadListBonusWords();
		bonusGold = LoadBonusGold();
		canvasQuadOffset = LoadCanvasQuadOffset();
		canvasBonusWord.GetComponent<CanvasBonusWord>().SetTextBonusGold(bonusGold);
		SetTextBonusCount();
		listString = new List<Word>();
		foreach(Word w in list)
		{
			listString.Add(w);
		}
		listComplete = new List<string> ();
		foreach (Word item in listString)
		{
			listComplete.Add (item.word);
		}
		canvasGameText.GetComponent<CanvasGameText> ().SetCompleteText(listComplete);
		height = gameSave.GetHeight();
		width = gameSave.GetWidth();	

		sizeOffset = canvasGame.GetComponent<RectTransform>().sizeDelta.y - this.shadowY - 20.0f - 45.0f - 20.0f;
		sizeOffset += canvasGameText.GetComponent<CanvasGameText>().GetImageSelectPosition().y;
		float sizeRightOffset = 1040 / this.width;
		float sizeTempOffset = sizeOffset / this.height;
		if(sizeTempOffset < sizeRightOffset)
		{
			size = new Vector2(sizeTempOffset, sizeTempOffset);
		}
		else
		{
			size = new Vector2(sizeRightOffset, sizeRightOffset);
		}
		scale = this.size.x / 130f;
		layers = new GameObject[height];
		for (int i = 0; i < layers.Length; i++)
		{
			layers[i] = Instantiate(preCanvas);
			layers[i].GetComponent<RectTransform>().SetParent(canvasQuad.transform);
			layers[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
			layers[i].GetComponent<RectTransform>().sizeDelta = canvasQuad.GetComponent<RectTransform>().sizeDelta;
			layers[i].GetComponent<Canvas>().sortingOrder = i + 4;
		}
		layerTop = Instantiate(preCanvas);
		layerTop.GetComponent<RectTransform>().SetParent(canvasQuad.transform);
		layerTop.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
		layerTop.GetComponent<RectTransform>().sizeDelta = canvasQuad.GetComponent<RectTransform>().sizeDelta;
		layerTop.GetComponent<Canvas>().sortingOrder = layers[layers.Length - 1].GetComponent<Canvas>().sortingOrder + 1;
		layerBottom = Instantiate(preCanvas);
		layerBottom.GetComponent<RectTransform>().SetParent(canvasQuad.transform);
		layerBottom.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
		layerBottom.GetComponent<RectTransform>().sizeDelta = canvasQuad.GetComponent<RectTransform>().sizeDelta;
		layerBottom.GetComponent<Canvas>().sortingOrder = 3;

		char[,] charData = new char[height, width];
		Status[,] statusData = new Status[height, width];
		for (int i = 0; i < height; i++)
		{
			for (int j = 0; j < width; j++)
			{
				statusData[i, j] = new Status(charData[i, j], -1, -1);
			}
		}
		// The new GameCore is replaced right away by the saved one; gravity then settles any cells
		// that were still in mid-air when the save was written.
		game = new GameCore(statusData, listString, control.GetLevel());
		game = gameSave;
		game.GravityVerticalMove();
		game.GravityHorizontalMove();
		quads = new List<ImageQuad>();
		shadows = new List<ImageShadow1>();
		int widthTemp = 0;
		int lengthTemp = 0;
		bool[] bottom = game.HasBottomValue(ref widthTemp, ref lengthTemp);
		GameObject obj;
		obj = Instantiate(preShadow2);
		obj.GetComponent<RectTransform>().SetParent(canvasQuad.transform);
		obj.GetComponent<ImageShadow2>().SetLength(widthTemp, lengthTemp, size.x, shadowY, scale, canvasQuadOffset);
		shadow2 = obj.GetComponent<ImageShadow2>();
		for (int i = 0; i < bottom.Length; i++)
		{
			if(bottom[i])
			{
				obj = Instantiate(preShadow1);
				obj.GetComponent<RectTransform>().SetParent(canvasQuad.transform);
				obj.GetComponent<RectTransform>().localScale = new Vector3(scale, scale, scale);
				obj.GetComponent<ImageShadow1>().SetDataPosition(i, width, size.x, shadowY, canvasQuadOffset);
				obj.GetComponent<ImageShadow1>().Display();
				shadows.Add(obj.GetComponent<ImageShadow1>());
			}
		}			
		float baseOffset = canvasGame.GetComponent<RectTransform>().sizeDelta.y / 2f;
		float shadowOffset = -(baseOffset - this.shadowY) + 20.0f * scale;
		float quadOffsetTempEven = height / 2 * size.x - size.x / 2f;
		float quadOffsetTempOdd = height / 2 * size.x;
		float quadOffsetTemp;
		if (height % 2 == 0)
		{
			quadOffsetTemp = quadOffsetTempEven;
		}
		else
		{
			quadOffsetTemp = quadOffsetTempOdd;
		}
		float target = quadOffsetTemp - (height - 1) * size.x - size.x / 2f;
		this.quadOffset = shadowOffset - target - 2f;
		for (int i = 0; i < height; i++)
		{
			for (int j = 0; j < width; j++)
			{
				if(game.data[i, j].c != 0)
				{
					obj = Instantiate(preQuad);
					obj.SetActive(true);
					obj.GetComponent<ImageQuad>().SetLayerTop(layerTop);
					obj.GetComponent<ImageQuad>().SetLayerBottom(layerBottom);
					obj.GetComponent<ImageQuad>().SetLayers(layers);
					obj.GetComponent<ImageQuad>().SetDataPosition(new Point(i, j));
					obj.GetComponent<ImageQuad>().SetSize(size);
					obj.GetComponent<ImageQuad>().SetOffset(this.quadOffset);
					obj.GetComponent<ImageQuad>().SetHeight(height);
					obj.GetComponent<ImageQuad>().SetWidth(width);
					obj.GetComponent<ImageQuad>().SetNo(game.data[i, j].no);
					obj.GetComponent<ImageQuad>().SetL(game.data[i, j].l);				
					obj.GetComponent<ImageQuad>().SetHorizontalOffset(canvasQuadOffset);
					obj.GetComponent<ImageQuad>().CalculateTargetPosition();
					obj.GetComponent<ImageQuad>().SetPosition();
					obj.GetComponent<ImageQuad>().SetMoveMode(1);
					obj.GetComponent<ImageQuad>().SetSpeed(500.0f);
					obj.GetComponent<ImageQuad>().SetAcce(5000.0f);
					obj.GetComponent<ImageQuad>().SetText(game.data[i, j].c.ToString());
					obj.GetComponent<ImageQuad>().Show();
					quads.Add(obj.GetComponent<ImageQuad>());
				}
			}
		}
		// Reveals in the word list every word that no longer had letters on the saved board.
		for(int i = 0; i < completeSave.Length; i++)
		{
			if(!completeSave[i])
			{
				canvasGameText.GetComponent<CanvasGameText>().ShowButton(i);
			}
		}
		isStart = true;
		isWin = false;
		// The magnifier word is loaded before the replays so they continue the same word; each
		// replayed magnifier step advances magnifiterCount by one.
		magnifiterNo = LoadMagnifiterNoSave();
		ShowCanRemove(disableTime, -1);

		hintCountSave = LoadHintCountSave();
		for(int i = hintCountSave; i > 0; i--)
		{
			canvasGameText.GetComponent<CanvasGameText>().ShowCompleteWordHintWithoutAnimation(wordsNo, game.GetCanRemoveCount(), ref magnifiterNo);
		}
		magnifiterCountSave = LoadMagnifiterCountSave();
		for(int i = magnifiterCountSave; i > 0; i--)
		{
			ShowQuadMagnifierWithoutAnimation(wordsNo, game.GetCanRemoveCount());
		}

	}

	/// <summary>
	/// Stops a level for a normal exit. An automatic removal in progress is abandoned first, and
	/// CancelInvoke with no name cancels every pending call on this component. Unfinished levels
	/// are saved before game becomes null; the quads are hidden and the word text fades out.
	/// </summary>
	public void GameStop()
	{
		if(isAutoMove)
		{
			magnifiterNo = -1;
			ClearQuadMagnifiter();
			isAutoMove = false;
		}
		CancelInvoke();
		if(!isWin && isStart)
		{
			GameSave();
		}
		isStart = false;
		touchStart = null;
		touchNow = null;
		game = null;	
		if (quads != null)
		{
			foreach (ImageQuad quad in quads)
			{
				if (quad != null)
				{
					quad.Hide();
				}
			}
		}
		ClearShadows();
		ClearLayers();
		ClearQuadMagnifiter();
		gameText.ClearCompleteText (disableTime);
		CancelInvoke ("ShowCanRemoveNow");
	}

	/// <summary>
	/// Immediate stop: only the gravity, magnifier-removal, delayed-save and indicator timers are
	/// cancelled, the auto-move flag is dropped without clearing the magnifier first, and the word
	/// text is cleared at once.
	/// </summary>
	public void GameStopNow()
	{
		CancelInvoke("GameHorizontalMove");
		CancelInvoke("MagnifiterRemove");
		CancelInvoke("GameSaveInvoke");
		if(!isWin && isStart)
		{
			GameSave();
		}
		isAutoMove = false;
		isStart = false;
		touchStart = null;
		touchNow = null;
		game = null;	
		if (quads != null)
		{
			foreach (ImageQuad quad in quads)
			{
				if (quad != null)
				{
					quad.Hide();
				}
			}
		}
		ClearShadows();
		ClearLayers();
		ClearQuadMagnifiter();
		gameText.ClearCompleteTextNow();
		CancelInvoke ("ShowCanRemoveNow");
	}

	/// <summary>
	/// Locks the back and shop buttons, plays the win feedback, marks the save as finished with
	/// level -1 and unlocks the next level before ShowWin runs 1.5 s later.
	/// </summary>
	public void GameWin()
	{
		control.SetIsShowNext(true);
		isWin = true;
		isStart = false;
		canvasButtonBack.GetComponent<CanvasAlpha>().Disapper();
		canvasButtonShop.GetComponent<CanvasButtonShop>().SetInteractable(false);
		control.DisableCanvasButtonBack();
		canvasGame.GetComponent<CanvasGame>().Disapper();
		canvasGameText.GetComponent<CanvasGameText>().HideTextLevel();
		controlSound.GetComponent<ControlSound>().PlaySoundWin();
		ShowImageUnbelievable();
		SaveGameLevel(-1);
		GameLevelUp();
		Invoke ("ShowWin", 1.5f);
	}

	/// <summary>
	/// Shows the next-level panel and removes the board visuals once the win animation has played.
	/// </summary>
	public void ShowWin()
	{
		canvasGameText.GetComponent<CanvasGameText>().ShowNext(control.GetLevel());
		controlSound.GetComponent<ControlSound>().SetCurrentMusicWin();
		ClearQuads();
		ClearShadows();
		ClearLayers();
		canvasGameText.GetComponent<CanvasGameText>().HideAllCanRemove();
	}

	/// <summary>
	/// Cancels the pending win panel and confetti.
	/// </summary>
	public void ClearInvoke()
	{
		CancelInvoke ("ShowWin");
		CancelInvoke ("Confetti");
	}

	/// <summary>
	/// Confetti sound plus the particle effect played by ControlMain.
	/// </summary>
	public void Confetti()
	{
		controlSound.GetComponent<ControlSound>().PlayConfetti();
		control.PlayParticle();
	}
	
	/// <summary>
	/// Reshuffles the same words into a new layout, rejecting any layout identical to the current
	/// one (CompareChars), with a 0.1 s time cap. When no word has been removed yet, placement uses
	/// GameStart's limits; otherwise ResetWordsTest rebuilds the remaining words under limits
	/// scaled to how many are left. magnifiterNo is passed so an active magnifier word is kept.
	/// </summary>
	public void GameReset()
	{
		DateTime startTime = System.DateTime.Now;	
		DateTime endTime = System.DateTime.Now;	
		TimeSpan ts = endTime - startTime;
		Debug.LogWarning("Reset");
		float totalSeconds = 0.1f;
		// A pending horizontal gravity step would act on the new layout, so it is cancelled first.
		CancelInvoke("GameHorizontalMove");
		int length = 0;;
		foreach(Word w in game.wordsCount)
		{
			length += w.word.Length;
		}
		// Snapshot of the current letters, kept so a reshuffle that reproduces the same grid is
		// rejected.
		char[,] charData = new char[height, width];
		for (int i = 0; i < height; i++)
		{
			for (int j = 0; j < width; j++)
			{
				charData[i, j] = game.data[i, j].c;
			}
		}
		// When wordsCount and words have the same size, the whole puzzle is regenerated with the
		// same criteria as GameStart plus the must-differ check.
		if(game.wordsCount.Count == game.words.Count)
		{
			int goal;
			if(control.GetLevel() > 99)
			{
				if (game.words.Count > 10 && length >= 60)
				{
					goal = game.words.Count;
				}
				else
				{
					goal = game.words.Count * 3 / 4;
				}
			}
			else
			{
				if (game.words.Count > 8 && length >= 50)
				{
					goal = game.words.Count * 3 / 4;
				}
				else
				{
					goal = game.words.Count / 2;
				}
			}
			game.InsertWordsTest(magnifiterNo);
			int canRemoveCount;
			if(game.words.Count < 5)
			{
				canRemoveCount = 2;
			}
			else
			{
				canRemoveCount = 3;
			}
			int canRemoveCountNow = 0;			
			if(length <= 50)
			{
				bool[] boolTemp = game.FindCanRemove();
				foreach(bool b in boolTemp)
				{
					if(b)
					{
						canRemoveCountNow++;
					}
				}
				int valuesColumn = game.GetValuesHeight();
				int valuesRow = game.GetValuesWidth();
				while(game.crossPoint < goal || valuesRow < 5 || canRemoveCountNow > canRemoveCount || valuesColumn < valuesRow || valuesColumn > valuesRow + 2 || CompareChars(charData) == true || game.CheckCanRemoves(boolTemp) == false)
				{
					game.InsertWordsTest(magnifiterNo);
					endTime = System.DateTime.Now;
					TimeSpan timespan = endTime - startTime;
					if(timespan.TotalSeconds > totalSeconds)
					{
						Debug.Log("break");
						break;	
					}
					valuesRow = game.GetValuesWidth();
					valuesColumn = game.GetValuesHeight();
					canRemoveCountNow = 0;
					boolTemp = game.FindCanRemove();
					foreach(bool b in boolTemp)
					{
						if(b)
						{
							canRemoveCountNow++;
						}
					}
				}	
			}
			if(length > 50)
			{
				bool[] boolTemp = game.FindCanRemove();
				foreach(bool b in boolTemp)
				{
					if(b)
					{
						canRemoveCountNow++;
					}
				}
				int valuesColumn = game.GetValuesHeight();
				int valuesRow = game.GetValuesWidth();
				while(game.crossPoint < goal || valuesColumn < valuesRow || valuesColumn > valuesRow + 2 || canRemoveCountNow > canRemoveCount || CompareChars(charData) == true || game.CheckCanRemoves(boolTemp) == false)
				{
					game.InsertWordsTest(magnifiterNo);
					endTime = System.DateTime.Now;
					TimeSpan timespan = endTime - startTime;
					if(timespan.TotalSeconds > totalSeconds)
					{
						Debug.Log("break");
						break;	
					}
					valuesColumn = game.GetValuesHeight();
					valuesRow = game.GetValuesWidth();
					canRemoveCountNow = 0;
					boolTemp = game.FindCanRemove();
					foreach(bool b in boolTemp)
					{
						if(b)
						{
							canRemoveCountNow++;
						}
					}
				}	
			}
		}
		else
		{
			int goal;
			// Crossing goal for a partial board: up to 4 words needs half of them, up to 8 needs
			// three quarters, more needs all. With 6 words the goal is 6 * 3 / 4 = 4.
			if(game.wordsCount.Count <= 4)
			{
				goal = game.wordsCount.Count / 2;	
			}
			else if(game.wordsCount.Count <= 8)
			{
				goal = game.wordsCount.Count * 3 / 4;	
			}
			else
			{
				goal = game.wordsCount.Count;	
			}
			if(game.wordsCount.Count > 3)
			{
				int maxValue;
				int minValue;
				// Allowed used width by letter count: up to 50 gives 4 to 8, up to 70 gives 8 to
				// 9, and above that 9 to 10.
				if (length <= 50)
				{
					maxValue = 8;
					minValue = 4;
				}
				else if (length <= 70)
				{
					maxValue = 9;
					minValue = 8;
				}
				else if (length <= 90)
				{
					maxValue = 10;
					minValue = 9;
				}
				else
				{
					maxValue = 10;
					minValue = 9;
				}
				int canRemoveCount;
				if(game.wordsCount.Count < 5)
				{
					canRemoveCount = 2;
				}
				else
				{
					canRemoveCount = 3;
				}
				while (true)
				{
					game.ResetWordsTest(magnifiterNo);
					// With a magnifier word active, layouts are regenerated until that word is
					// removable; the 0.1 s cap is checked only after this inner loop ends.
					if(magnifiterNo != -1)
					{
						bool[] cr = game.FindCanRemove();
						while(!cr[magnifiterNo])
						{
							game.ResetWordsTest(magnifiterNo);
							cr = game.FindCanRemove();
						}
					}
					endTime = System.DateTime.Now;
					TimeSpan timespan = endTime - startTime;
					if(timespan.TotalSeconds > totalSeconds)
					{
						Debug.Log("break");
						break;	
					}
					int valuesColumn = game.GetValuesHeight();
					int valuesRow = game.GetValuesWidth();
					int canRemoveCountNow = 0;
					bool[] boolTemp = game.FindCanRemove();
					foreach(bool b in boolTemp)
					{
						if(b)
						{
							canRemoveCountNow++;
						}
					}
					// Accepts the first layout that meets every limit and differs from the old
					// grid.
					if(game.crossPoint >= goal && valuesColumn >= valuesRow && valuesColumn <= valuesRow + 2 && valuesRow >= minValue && valuesRow <= maxValue && canRemoveCountNow <= canRemoveCount && CompareChars(charData) == false)
					{
						break;
					}
				}	
			}
			else
			{
				int canRemoveCount;
				if(game.wordsCount.Count < 5)
				{
					canRemoveCount = 2;
				}
				else
				{
					canRemoveCount = 3;
				}
				while (true)
				{
					game.ResetWordsTest(magnifiterNo);
					if(magnifiterNo != -1)
					{
						bool[] cr = game.FindCanRemove();
						while(!cr[magnifiterNo])
						{
							game.ResetWordsTest(magnifiterNo);
							cr = game.FindCanRemove();
						}
					}
					endTime = System.DateTime.Now;
					TimeSpan timespan = endTime - startTime;
					if(timespan.TotalSeconds > totalSeconds)
					{
						Debug.Log("break");
						break;	
					}
					int canRemoveCountNow = 0;
					bool[] boolTemp = game.FindCanRemove();
					foreach(bool b in boolTemp)
					{
						if(b)
						{
							canRemoveCountNow++;
						}
					}
					// With 3 words or fewer no size limits apply; only crossings, the removable
					// count and the difference are checked.
					if(game.crossPoint >= goal && canRemoveCountNow <= canRemoveCount && CompareChars(charData) == false )
					{
						break;
					}
				}	
			}
		}
		endTime = System.DateTime.Now;
		ts = endTime - startTime;
		Debug.Log(ts.TotalSeconds);
		// Re-centres the grid, sends every quad to its new cell, refreshes indicators and
		// magnifier colours, saves, and builds the shadows now and again 0.2 s later once tiles
		// have settled.
		isStart = true;
		ResetGameMoveQuadToCenter(size.x);
		Debug.Log("StartMove");
		ResetMoveQuads();
		ShowCanRemove(disableTime, -1);
		RefreshShowQuadMagnifier();
		GameSave();
		ResetShadow();
		Invoke("ResetShadow", 0.2f);
		endTime = System.DateTime.Now;
		Debug.Log((endTime - startTime).TotalSeconds);
	}

	/// <summary>
	/// Moves on within the chapter while level + 1 stays below chapter * 10; with chapter 3, level
	/// 28 advances to 29, but level 29 returns to the level screen.
	/// </summary>
	public void GameNext()
	{
		control.SetIsShowNext(false);
		canvasButtonShop.GetComponent<CanvasButtonShop>().SetInteractable(true);
		if(control.GetLevel() + 1 < chapter * 10)
		{
			control.SetLevel(control.GetLevel() + 1);
			control.DisplayCanvasGameTips();
		}
		else
		{
			control.ShowCanvasLevel();
		}
	}

	/// <summary>
	/// Runs only on the newest unlocked level: clears this level's bonus words, then unlocks the
	/// next level or, at the chapter's end, marks everything complete.
	/// </summary>
	public void GameLevelUp()
	{
		if(control.GetLevel() == control.GetUnlock())
		{	
			listBonusWords.Clear();
			canvasBonusWord.GetComponent<CanvasBonusWord>().ClearTextBonusWords();
			SaveListBonusWords();
			if(control.GetLevel() + 1 < chapter * 10)
			{		
				control.SetUnlock(control.GetLevel() + 1);
			}
			else
			{
				control.SetIsAllComplete(true);
			}
			canvasGameText.GetComponent<CanvasGameText> ().SetLevelUp (true);
		}
		else
		{
			canvasGameText.GetComponent<CanvasGameText> ().SetLevelUp (false);
		}
	}

	/// <summary>
	/// True only when every cell in the height by width area holds the same char as datas, so datas
	/// must be at least that size.
	/// </summary>
	public bool CompareChars(char[,] datas)
	{
		for (int i = 0; i < height; i++)
		{
			for (int j = 0; j < width; j++)
			{
				if(game.data[i, j].c != datas[i, j])
				{
					return false;
				}
			}
		}
		return true;
	}

	#endregion

	#region Utilities

	public void ResetCanvasQuad()
	{

	}

	/// <summary>
	/// Centring shift in pixels: half a cell per unit of GameCore's offset; size 130 with offset 1
	/// gives 65.
	/// </summary>
	public void MoveQuadToCenter(float size)
	{
		int offset = game.GetHorizontalOffset();
		canvasQuadOffset = size / 2f * offset;
	}

	/// <summary>
	/// Sets the shift from a saved value instead of recomputing it.
	/// </summary>
	public void MoveQuadToCenterRecover(float offset)
	{
		canvasQuadOffset = offset;
	}

	public void ResetGameMoveQuadToCenter(float size)
	{
		int offset = game.GetHorizontalOffset();
		canvasQuadOffset = size / 2f * offset;
	}
	
	/// <summary>
	/// For each filled cell, finds the quad with the same word number and letter index and
	/// retargets it to that cell in move mode 0; the quads then animate themselves.
	/// </summary>
	public void MoveQuads()
	{
		for (int i = 0; i < height; i++)
		{
			for (int j = 0; j < width; j++)
			{
				if(game.data[i, j].c != 0)
				{
					foreach (ImageQuad quad in quads)
					{
						if (quad != null && quad.IsCanOperate() && game.data[i, j].no == quad.GetNo() && game.data[i, j].l == quad.GetL())
						{
							quad.SetMoveMode(0);
							quad.SetDataPosition(new Point(i, j));
							quad.CalculateTargetPosition();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Like MoveQuads, but also applies the new centring shift and restarts each quad's move, as
	/// needed after a reshuffle.
	/// </summary>
	public void ResetMoveQuads()
	{
		for (int i = 0; i < height; i++)
		{
			for (int j = 0; j < width; j++)
			{
				if(game.data[i, j].c != 0)
				{
					foreach (ImageQuad quad in quads)
					{
						if (quad != null && quad.IsCanOperate() && game.data[i, j].no == quad.GetNo() && game.data[i, j].l == quad.GetL())
						{
							quad.SetHorizontalOffset(canvasQuadOffset);
							quad.SetDataPosition(new Point(i, j));
							quad.CalculateTargetPosition();
							quad.ResetMove();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Sends each quad of word no to its letter slot in the word list: letter index l picks the
	/// ImageComplete, and its size times its scale sets the target size. The word's button is shown
	/// and a save follows 1.5 s later.
	/// </summary>
	public void RemoveQuads(int no)
	{
		controlSound.GetComponent<ControlSound>().PlaySoundRemove();
		List<ImageComplete> images = canvasGameText.GetComponent<CanvasGameText>().GetImages(no);
		canvasGameText.GetComponent<CanvasGameText>().ShowButton(no);
		for (int i = 0; i < height; i++)
		{
			for (int j = 0; j < width; j++)
			{
				foreach (ImageQuad quad in quads)
				{
					if (quad != null && quad.IsCanOperate() && no == quad.GetNo())
					{
						int target = quad.GetL();
						float scale = images[target].gameObject.GetComponent<RectTransform>().localScale.x;
						Vector3 position = images[target].gameObject.GetComponent<RectTransform>().position;
						Vector3 size = images[target].gameObject.GetComponent<RectTransform>().sizeDelta;
						quad.HideImageAndMove(position, size * scale);
					}
				}
			}
		}	
		Invoke("GameSaveInvoke", 1.5f);
	}

	/// <summary>
	/// Highlights every live quad whose data position is one of the points.
	/// </summary>
	public void SetSelectQuad(List<Point> points)
	{
		Point dataPosition = new Point(-1, -1);
		foreach (Point point in points)
		{
			foreach (ImageQuad quad in quads)
			{
				if (quad != null && quad.IsCanOperate())
				{
					dataPosition = quad.GetDataPosition();
					if (dataPosition.i == point.i && dataPosition.j == point.j)
					{
						quad.SetSelected();
					}
				}
			}
		}
	}

	/// <summary>
	/// Passes each letter's index in the selection so the letters can animate toward the bonus
	/// counter in order.
	/// </summary>
	public void CollectSelectQuad (List<Point> points)
	{
		Point dataPosition = new Point(-1, -1);
		for (int i = 0; i < points.Count; i++)
		{
			foreach (ImageQuad quad in quads)
			{
				if (quad != null && quad.IsCanOperate())
				{
					dataPosition = quad.GetDataPosition();
					if (dataPosition.i == points[i].i && dataPosition.j == points[i].j)
					{
						quad.MoveTextBonus(i);
					}
				}
			}
		}
	}

	/// <summary>
	/// Refreshes all three bonus progress displays. On reaching the target it disables the bonus
	/// button and schedules the payout animations at 1 s and 2 s; any pending ones are cancelled
	/// first, so repeated calls do not stack.
	/// </summary>
	public void SetTextBonusCount()
	{
		canvasBonusWord.GetComponent<CanvasBonusWord>().SetTextProgress(bonusWordsCount, bonusNeedCount);
		buttonBonusWord.GetComponent<ButtonBonusWord>().SetTarget(bonusWordsCount, bonusNeedCount);
		buttonBonusWord2.GetComponent<ButtonBounsWord2>().SetTarget(bonusWordsCount, bonusNeedCount);

		if(bonusWordsCount >= bonusNeedCount)
		{
			buttonBonusWord.GetComponent<Button>().interactable = false;
			CancelInvoke("PlayAnimationBonus");
			CancelInvoke("PlayAnimationBonusWords");
			Invoke("PlayAnimationBonus", 1.0f);
			Invoke("PlayAnimationBonusWords", 2.0f);
		}
	}

	public void PlayAnimationBonus()
	{
		buttonBonusWord.GetComponent<ButtonBonusWord>().PlayAnimationBonus();
		controlSound.GetComponent<ControlSound>().PlayBonusFull();
	}

	/// <summary>
	/// Payout: five coins fly, bonusGold grows by 5, and the target rises from 5 to 10 and then by
	/// 10 each time (5, 10, 20, 30). The count restarts at 0 and the display refreshes 0.5 s later.
	/// </summary>
	public void PlayAnimationBonusWords()
	{
		goldsCount = 5;
		InstantiateGold();
		buttonBonusWord.GetComponent<Button>().interactable = true;
		bonusGold += 5;
		canvasBonusWord.GetComponent<CanvasBonusWord>().SetTextBonusGold(bonusGold);
		SaveBonusGold(bonusGold);
		if(bonusNeedCount == 5)
		{
			bonusNeedCount += 5;
		}
		else
		{
			bonusNeedCount += 10;
		}
		SaveBonusNeedCount(bonusNeedCount);
		bonusWordsCount = 0;
		SaveBonusWordsCount(bonusWordsCount);
		Invoke("SetTextBonusCount", 0.5f);
	}

	/// <summary>
	/// Lifts the bonus button onto the second animation canvas for 2 s while goldsCount coins fly
	/// to the shop icon; one BonusGold call is scheduled per coin.
	/// </summary>
	public void InstantiateGold()
	{
		buttonBonusWord.GetComponent<RectTransform>().SetParent(canvasAnimation2.transform);
		while(goldsCount > 0)
		{
			GameObject obj = Instantiate(preGold);
			obj.GetComponent<RectTransform>().SetParent(canvasAnimation1.transform);
			obj.GetComponent<RectTransform>().position = buttonBonusWord.transform.position;
			obj.GetComponent<ImageGold>().SetTargetPosition(imageShop.transform.position);
			obj.GetComponent<ImageGold>().Move();
			Invoke("BonusGold", 0.66f);
			goldsCount--;
		}
		Invoke("ResetButtonBonusWord", 2.0f); 
	}

	public void ResetButtonBonusWord()
	{
		buttonBonusWord.GetComponent<RectTransform>().SetParent(canvasGame.transform);
	}

	/// <summary>
	/// Passes (bonusGold - 5) / 5 to ControlMain once per coin; with bonusGold at 15 that is 2.
	/// </summary>
	public void BonusGold()
	{
		control.Bonus((bonusGold - 5) / 5);
	}

	/// <summary>
	/// Exact, case-sensitive match against this level's collected bonus words.
	/// </summary>
	public bool CompareListBonusWords(string word)
	{
		foreach(string w in listBonusWords)
		{
			if(w == word)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Removes the highlight from every live quad.
	/// </summary>
	public void ClearSelectQuad()
	{
		if (quads != null)
		{
			foreach (ImageQuad quad in quads)
			{
				if (quad != null && quad.IsCanOperate())
				{
					quad.ClearSelected();
				}
			}
		}
	}

	/// <summary>
	/// Plays the single-letter selection effect on the quad under the given cell.
	/// </summary>
	public void SetSelectOnce(Point point)
	{
		Point dataPosition = new Point(-1, -1);
		foreach (ImageQuad quad in quads)
		{
			if (quad != null && quad.IsCanOperate())
			{
				dataPosition = quad.GetDataPosition();
				if (dataPosition.i == point.i && dataPosition.j == point.j)
				{
					quad.SelectedOnce();
				}
			}
		}
	}

	/// <summary>
	/// Maps touch 0 to a grid cell. The touch is converted to world space, the centring shift is
	/// removed, the position is moved so the grid's bottom-left corner is the origin, and
	/// quadOffset is subtracted. For width 8 at size 130, offsetWidth + 65 = 520, so world x -520
	/// becomes 0. Rows count down from the top: i = height - 1 - y / size.
	/// </summary>
	public Point MousePositionToDataPosition()
	{
		Camera camera = Camera.main;
		Vector3 position = camera.ScreenToWorldPoint(Input.GetTouch(0).position);
		position -= new Vector3(canvasQuadOffset, 0f, 0f); // 左右修正
		float offsetWidth;
		if (width % 2 == 0)
		{
			offsetWidth = (width / 2) * size.x - size.x / 2f;
		}
		else
		{
			offsetWidth = (width / 2) * size.x;
		}
		float offsetHeight;
		if (height % 2 == 0)
		{
			offsetHeight = (height / 2) * size.y - size.y / 2f;
		}
		else
		{
			offsetHeight = (height / 2) * size.y;
		}
		position += new Vector3(offsetWidth + size.x / 2f, offsetHeight + size.y / 2f, 0);
		position -= Vector3.up * quadOffset;
		// A drag may only start inside the grid; once touchStart is set, positions outside are clamped to
		// the edge cell so the selection keeps following the finger.
		if(touchStart == null)
		{
			if(position.x < 0 || position.y < 0)
			{
				return null;
			}
		}
		else
		{
			if (position.x < 0)
			{
				position.x = 0;
			}
			if (position.y < 0)
			{
				position.y = 0;
			}
		}
		// Both operands are cast to int, so the division truncates. With size 130, a point at
		// (300, 140) gives column 2 and row height - 2.
		Point point = new Point(height - 1 - (int)position.y / (int)size.y, (int)position.x / (int)size.x);
		if(point.i >= 0 && point.i < height && point.j >= 0 && point.j < width)
		{
			return point;
		}
		else
		{
			if(touchStart == null)
			{
				return null;
			}
			else
			{
				if (point.i < 0)
				{
					point.i = 0;
				}
				if (point.i >= height)
				{
					point.i = height - 1;
				}
				if (point.j < 0)
				{
					point.j = 0;
				}
				if (point.j >= width)
				{
					point.j = width - 1;
				}
			}
		}
		return point;
	}

	/// <summary>
	/// Writes this level's bonus words joined by single spaces, replacing the file; an empty list
	/// writes an empty file, which LoadListBonusWords reads back as no words. Words therefore must
	/// not contain spaces.
	/// </summary>
	public void SaveListBonusWords()
	{
		StringBuilder sb = new StringBuilder ();
		string data;
		if(listBonusWords.Count == 0)
		{
			data = string.Empty;
		}
		else
		{
			for (int i = 0; i < listBonusWords.Count; i++) 
			{
				if(i < listBonusWords.Count - 1)
				{
					sb.Append(listBonusWords [i] + " ");
				}
				else
				{
					sb.Append(listBonusWords [i]);
				}
			}
			data = sb.ToString ();
		}
		FileStream file = new FileStream(Application.persistentDataPath + "/game_bonus_words.txt", FileMode.Create);
		Byte[] b = new UTF8Encoding(true).GetBytes(data);
		file.Write(b, 0, b.Length);
		file.Close();
	}

	/// <summary>
	/// OpenOrCreate creates an empty file on the first run, which yields an empty list.
	/// </summary>
	public List<string> LoadListBonusWords()
	{
		List<string> listString = new List<string> ();
		FileStream file = new FileStream(Application.persistentDataPath + "/game_bonus_words.txt", FileMode.OpenOrCreate);
		if (file.Length > 0) 
		{
			Byte[] b = new Byte[file.Length];
			file.Read(b, 0, b.Length);
			string data = (new UTF8Encoding(true)).GetString(b);
			string[] words = data.Split(' ');
			foreach(string s in words)
			{
				listString.Add(s);
			}
		}
		file.Close();
		return listString;
	}

	/// <summary>
	/// Shifts the bottom buttons and the reserved space shadowY by f; the grid layout only picks
	/// this up on the next GameStart.
	/// </summary>
	public void MoveBottomButton(float f)
	{
		gameObjectBonus.GetComponent<RectTransform>().anchoredPosition3D += new Vector3(0, f, 0);
		buttonBonusWord.GetComponent<RectTransform>().anchoredPosition3D += new Vector3(0, f, 0);
		buttonMagnifier.GetComponent<RectTransform>().anchoredPosition3D += new Vector3(0, f, 0);
		buttonHint.GetComponent<RectTransform>().anchoredPosition3D += new Vector3(0, f, 0);
		buttonReset.GetComponent<RectTransform>().anchoredPosition3D += new Vector3(0, f, 0);
		buttonWatch.GetComponent<RectTransform>().anchoredPosition3D += new Vector3(0, f, 0);
		shadowY += f;
	}

	/// <summary>
	/// Undoes MoveBottomButton, then stops the level at once and restarts it so the grid is laid
	/// out with the restored shadowY.
	/// </summary>
	public void ResetBottomButton(float f)
	{
		gameObjectBonus.GetComponent<RectTransform>().anchoredPosition3D -= new Vector3(0, f, 0);
		buttonBonusWord.GetComponent<RectTransform>().anchoredPosition3D -= new Vector3(0, f, 0);
		buttonMagnifier.GetComponent<RectTransform>().anchoredPosition3D -= new Vector3(0, f, 0);
		buttonHint.GetComponent<RectTransform>().anchoredPosition3D -= new Vector3(0, f, 0);
		buttonReset.GetComponent<RectTransform>().anchoredPosition3D -= new Vector3(0, f, 0);
		buttonWatch.GetComponent<RectTransform>().anchoredPosition3D -= new Vector3(0, f, 0);
		shadowY -= f;
		GameStopNow();
		control.RestartGame();
	}

	/// <summary>
	/// Shows the win banner for one second.
	/// </summary>
	public void ShowImageUnbelievable()
	{
		imageUnbelievable.GetComponent<ImageAmazing>().Display();
		Invoke("HideImageUnbelievable", 1.0f);
	}

	public void HideImageUnbelievable()
	{
		imageUnbelievable.GetComponent<ImageAmazing>().Disapper();
	}

	public bool IsStart()
	{
		return isStart;
	}

	/// <summary>
	/// Debounces the removable-word check: a new call cancels the pending one, so the last call's
	/// delay and word number win.
	/// </summary>
	public void ShowCanRemove(float time, int invokeParam)
	{
		invokeCanRemove = invokeParam;
		CancelInvoke("ShowCanRemoveNow");
		Invoke("ShowCanRemoveNow", time);
	}

	/// <summary>
	/// Updates each word's indicator from the predicted post-gravity board; the word in
	/// invokeCanRemove is always shown. emptyCanRemove becomes true as soon as another word is
	/// removable. If none is and the prediction is not a win, the grid is reshuffled automatically.
	/// </summary>
	public void ShowCanRemoveNow()
	{
		bool emptyCanRemove = false;
		GameCore gameTemp = GetGameNextStatus();
		bool[] cr = gameTemp.FindCanRemove();
		for(int i = 0; i< cr.Length; i++)
		{
			if(i != invokeCanRemove)
			{
				if(cr[i])
				{
					emptyCanRemove = true;
					canvasGameText.GetComponent<CanvasGameText>().ShowCanRemove(i);
				}
				else
				{
					canvasGameText.GetComponent<CanvasGameText>().HideCanRemove(i);
				}
			}
			else
			{
				canvasGameText.GetComponent<CanvasGameText>().ShowCanRemove(i);
			}
		}
		if(!emptyCanRemove && !gameTemp.IsWin())
		{
			GameReset();
			controlSound.GetComponent<ControlSound>().PlayAutoShuffle();
		}
		invokeCanRemove = -1;
	}

	#endregion

	#region Data

	/// <summary>
	/// Each counter lives in its own file as decimal text; FileMode.Create replaces the previous
	/// contents.
	/// </summary>
	public void SaveBonusWordsCount(int count)
	{
		FileStream file = new FileStream(Application.persistentDataPath + "/game_bonus_count.txt", FileMode.Create);
		string data = Convert.ToString(count);
		Byte[] b = new UTF8Encoding(true).GetBytes(data);
		file.Write(b, 0, b.Length);
		file.Close();
	}

	/// <summary>
	/// A missing or empty file gives 0; text that is not a number makes Convert.ToInt32 throw.
	/// </summary>
	public int LoadBonusWordsCount()
	{
		FileStream file = new FileStream(Application.persistentDataPath + "/game_bonus_count.txt", FileMode.OpenOrCreate);
		int count = 0;
		if (file.Length > 0) 
		{
			Byte[] b = new Byte[file.Length];
			file.Read(b, 0, b.Length);
			string data = (new UTF8Encoding(true)).GetString(b);
			count = Convert.ToInt32(data);
		}
		file.Close();
		return count;
	}

	public void SaveBonusNeedCount(int count)
	{
		FileStream file = new FileStream(Application.persistentDataPath + "/game_bonus_need.txt", FileMode.Create);
		string data = Convert.ToString(count);
		Byte[] b = new UTF8Encoding(true).GetBytes(data);
		file.Write(b, 0, b.Length);
		file.Close();
	}

	/// <summary>
	/// A missing file gives 5, the first payout target.
	/// </summary>
	public int LoadBonusNeedCount()
	{
		FileStream file = new FileStream(Application.persistentDataPath + "/game_bonus_need.txt", FileMode.OpenOrCreate);
		int count = 5;
		if (file.Length > 0)
		{
			Byte[] b = new Byte[file.Length];
			file.Read(b, 0, b.Length);
			string data = (new UTF8Encoding(true)).GetString(b);
			count = Convert.ToInt32(data);
		}
		file.Close();
		return count;
	}

	public void SaveBonusGold(int count)
	{
		FileStream file = new FileStream(Application.persistentDataPath + "/game_bonus_gold.txt", FileMode.Create);
		string data = Convert.ToString(count);
		Byte[] b = new UTF8Encoding(true).GetBytes(data);
		file.Write(b, 0, b.Length);
		file.Close();
	}
	
	/// <summary>
	/// A missing file gives 10.
	/// </summary>
	public int LoadBonusGold()
	{
		FileStream file = new FileStream(Application.persistentDataPath + "/game_bonus_gold.txt", FileMode.OpenOrCreate);
		int gold = 10;
		if (file.Length > 0)
		{
			Byte[] b = new Byte[file.Length];
			file.Read(b, 0, b.Length);
			string data = (new UTF8Encoding(true)).GetString(b);
			gold = Convert.ToInt32(data);
		}
		file.Close();
		return gold;
	}

	/// <summary>
	/// The whole GameCore is stored as JSON through Newtonsoft.Json, which writes its public fields
	/// and properties.
	/// </summary>
	public void SaveGameData(GameCore gameTemp)
	{
		FileStream file = new FileStream(Application.persistentDataPath + "/game_game_data.txt", FileMode.Create);
		string data = JsonConvert.SerializeObject(gameTemp);
		Byte[] b = new UTF8Encoding(true).GetBytes(data);
		file.Write(b, 0, b.Length);
		file.Close();
	}

	/// <summary>
	/// Returns null when nothing is saved, which GameStart treats as no save.
	/// </summary>
	public GameCore LoadGameData()
	{
		GameCore gameTemp = null;
		FileStream file = new FileStream(Application.persistentDataPath + "/game_game_data.txt", FileMode.OpenOrCreate);
		if (file.Length > 0) 
		{
			Byte[] b = new Byte[file.Length];
			file.Read(b, 0, b.Length);
			string data = (new UTF8Encoding(true)).GetString(b);
			gameTemp = JsonConvert.DeserializeObject(data, typeof(GameCore)) as GameCore;
		}
		file.Close();
		return gameTemp;
	}

	public void SaveGameLevel(int level)
	{
		FileStream file = new FileStream(Application.persistentDataPath + "/game_game_level.txt", FileMode.Create);
		string data = Convert.ToString(level);
		Byte[] b = new UTF8Encoding(true).GetBytes(data);
		file.Write(b, 0, b.Length);
		file.Close();
	}
	
	/// <summary>
	/// -1 by default; the same value is written after a win, so both cases start a new grid.
	/// </summary>
	public int LoadGameLevel()
	{
		int level = -1;
		FileStream file = new FileStream(Application.persistentDataPath + "/game_game_level.txt", FileMode.OpenOrCreate);
		if (file.Length > 0) 
		{
			Byte[] b = new Byte[file.Length];
			file.Read(b, 0, b.Length);
			string data = (new UTF8Encoding(true)).GetString(b);
			level = Convert.ToInt32(data);
		}
		file.Close();
		return level;
	}

	/// <summary>
	/// One byte per word, 1 or 0. The bytes come from the completeSave field, which GameSave fills
	/// just before calling.
	/// </summary>
	public void SaveGameComplete(bool[] complete)
	{
		FileStream file = new FileStream(Application.persistentDataPath + "/game_game_complete.txt", FileMode.Create);
		Byte[] b = new Byte[completeSave.Length];
		for(int i = 0; i < b.Length; i++)
		{
			if(completeSave[i])
			{
				b[i] = 1;
			}
			else
			{
				b[i] = 0;
			}
		}
		file.Write(b, 0, b.Length);
		file.Close();
	}
	
	/// <summary>
	/// Returns null when nothing is saved; otherwise the array is as long as the file.
	/// </summary>
	public bool[] LoadGameComplete()
	{
		bool[] complete = null;
		FileStream file = new FileStream(Application.persistentDataPath + "/game_game_complete.txt", FileMode.OpenOrCreate);
		if (file.Length > 0) 
		{
			Byte[] b = new Byte[file.Length];
			file.Read(b, 0, b.Length);
			complete = new bool[b.Length];
			for(int i = 0; i < complete.Length; i++)
			{
				if(b[i] == 1)
				{
					complete[i] = true;
				}
				else
				{
					complete[i] = false;
				}
			}
		}
		file.Close();
		return complete;
	}

	public void SaveHintCountSave(int count)
	{
		FileStream file = new FileStream(Application.persistentDataPath + "/game_HintCount.txt", FileMode.Create);
		string data = Convert.ToString(count);
		Byte[] b = new UTF8Encoding(true).GetBytes(data);
		file.Write(b, 0, b.Length);
		file.Close();
	}
	
	public int LoadHintCountSave()
	{
		FileStream file = new FileStream(Application.persistentDataPath + "/game_HintCount.txt", FileMode.OpenOrCreate);
		int count = 0;
		if (file.Length > 0) 
		{
			Byte[] b = new Byte[file.Length];
			file.Read(b, 0, b.Length);
			string data = (new UTF8Encoding(true)).GetString(b);
			count = Convert.ToInt32(data);
		}
		file.Close();
		return count;
	}

	public void SaveMagnifiterCountSave(int count)
	{
		FileStream file = new FileStream(Application.persistentDataPath + "/game_MagnifiterCount.txt", FileMode.Create);
		string data = Convert.ToString(count);
		Byte[] b = new UTF8Encoding(true).GetBytes(data);
		file.Write(b, 0, b.Length);
		file.Close();
	}
	
	public int LoadMagnifiterCountSave()
	{
		FileStream file = new FileStream(Application.persistentDataPath + "/game_MagnifiterCount.txt", FileMode.OpenOrCreate);
		int count = 0;
		if (file.Length > 0) 
		{
			Byte[] b = new Byte[file.Length];
			file.Read(b, 0, b.Length);
			string data = (new UTF8Encoding(true)).GetString(b);
			count = Convert.ToInt32(data);
		}
		file.Close();
		return count;
	}

	/// <summary>
	/// The float is written and read through Convert with the current culture on both sides.
	/// </summary>
	public void SaveCanvasQuadOffset(float offset)
	{
		FileStream file = new FileStream(Application.persistentDataPath + "/game_canvas_offset.txt", FileMode.Create);
		string data = Convert.ToString(offset);
		Byte[] b = new UTF8Encoding(true).GetBytes(data);
		file.Write(b, 0, b.Length);
		file.Close();
	}
	
	public float LoadCanvasQuadOffset()
	{
		float offset = 0.0f;
		FileStream file = new FileStream(Application.persistentDataPath + "/game_canvas_offset.txt", FileMode.OpenOrCreate);
		if (file.Length > 0) 
		{
			Byte[] b = new Byte[file.Length];
			file.Read(b, 0, b.Length);
			string data = (new UTF8Encoding(true)).GetString(b);
			offset = Convert.ToSingle(data);
		}
		file.Close();
		return offset;
	}

	/// <summary>
	/// -1 is stored as an empty file, which LoadMagnifiterNoSave turns back into -1.
	/// </summary>
	public void SaveMagnifiterNoSave(int count)
	{
		FileStream file = new FileStream(Application.persistentDataPath + "/game_MagnifiterNo.txt", FileMode.Create);
		if (count != -1)
		{
			string data = Convert.ToString(count);
			Byte[] b = new UTF8Encoding(true).GetBytes(data);
			file.Write(b, 0, b.Length);
		}
		file.Close();
	}

	/// <summary>
	/// Truncates the file, so the magnifier word reads back as -1.
	/// </summary>
	public void ClearMagnifiterNoSave()
	{
		FileStream file = new FileStream(Application.persistentDataPath + "/game_MagnifiterNo.txt", FileMode.Create);
		file.Close();
	}
	
	public int LoadMagnifiterNoSave()
	{
		FileStream file = new FileStream(Application.persistentDataPath + "/game_MagnifiterNo.txt", FileMode.OpenOrCreate);
		int no = -1;
		if (file.Length > 0) 
		{
			Byte[] b = new Byte[file.Length];
			file.Read(b, 0, b.Length);
			string data = (new UTF8Encoding(true)).GetString(b);
			no = Convert.ToInt32(data);
		}
		file.Close();
		return no;
	}

	#endregion

	/// <summary>
	/// Swaps only the word strings; the two Word objects stay in their slots with all their other
	/// fields.
	/// </summary>
	public void SwapListWordValue(List<Word> list, int i, int j)
	{
		string temp = list[i].word;
		list[i].word = list[j].word;
		list[j].word = temp;
	}
	
	/// <summary>
	/// Reveals the current magnifier word in full, following the same steps as HintRemove.
	/// </summary>
	public void Test()
	{
		int no = game.GetCanRemoveCount();
		if(magnifiterNo == -1)
		{
			magnifiterNo = no;
		}
		magnifiterCount = -1;
		while(magnifiterCount < wordsNo[magnifiterNo].word.Length - 1)
		{
			ShowQuadMagnifier(wordsNo, no);
			if(magnifiterCount == -1)
			{
				break;
			}
		}
	}

	public void TestPrint()
	{
		DebugPrint(game);
	}

	/// <summary>
	/// Logs the grid as word numbers, with * for empty cells, followed by the word numbers of all
	/// live quads.
	/// </summary>
	public void DebugPrint(GameCore game)
	{
		StringBuilder data;
		data = new StringBuilder ();
		for (int i = 0; i < height; i++)
		{		
			for (int j = 0; j < width; j++)
			{
				if(game.data[i, j].c != 0)
				{	
					data.Append(game.data[i, j].no);
				}
				else
				{
					data.Append("*");
				}
				data.Append("\t");
			}
			data.AppendLine();
		}
		data.AppendLine();
		Debug.Log(data.ToString());
		data = new StringBuilder ();
		foreach (ImageQuad quad in quads)
		{
			if (quad != null && quad.IsCanOperate())
			{
				data.Append(quad.GetNo() + " ");
			}
		}
		data.AppendLine();
		Debug.Log(data.ToString());
	}
}
