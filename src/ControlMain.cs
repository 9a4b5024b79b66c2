/*
 * Acts as the central controller of a word game scene. This single MonoBehaviour, reached through
 * the static Instance, sizes every canvas to the screen, loads the level word lists and a
 * word-meaning dictionary from Resources, and restores saved progress from small files under
 * Application.persistentDataPath. Screen changes go through the Show, Display and Hide methods,
 * which set a group of isCanvas flags, choose which canvases appear and adjust Canvas sorting
 * orders. messageBox holds the open panel and canvasPrevious the screen that CanvasBack (the back
 * button and Escape) returns to. Starting a level runs as a timed chain of Invoke calls (tips,
 * then game, then text), which CanvasBack and ShowCanvasShop cancel by method name. Gold, the
 * unlock level, item counts and theme flags live in fields, and their setters write them to file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The isCanvas flags below record which screen is active and are read through the public IsCanvas
/// getters. Each screen method sets the whole group, so a new screen method should set every flag
/// the way its neighbours do.
/// </summary>
public class ControlMain : MonoBehaviour
{
	/// <summary>
	/// Awake runs before any Start, so Instance, the word lists and the meaning dictionary are
	/// ready before Start. Gold is set to 100 here only until Start reads the saved value.
	/// </summary>
	private void Awake()
	{
		ControlMain.Instance = this;
		// The test input field sends its final text to ButtonTest5 when editing ends.
		this.inputFieldTest.GetComponent<InputField>().onEndEdit.AddListener(this.ButtonTest5);
		this.game = this.controlGame.GetComponent<ControlGame>();
		this.level = 0;
		this.gold = 100;
		this.LoadBonus();
		this.LoadWords();
		Application.targetFrameRate = this.fps;
		// This is height over width. The threshold 1.7777778 equals 1920 / 1080, the reference
		// portrait size the canvases are laid out in.
		this.scale = (float)Screen.height / (float)Screen.width;
		Vector2 canvasSize;
		// On a taller screen the width stays at 1080 and the camera and canvas grow in height. For
		// example, 1080x2340 gives scale 2.1667, cameraSize 540 * 2.1667 = 1170 and a 1080x2340
		// canvas.
		if (this.scale > 1.7777778f)
		{
			this.cameraSize = 540f * this.scale;
			this.mainCamera.GetComponent<Camera>().orthographicSize = this.cameraSize;
			canvasSize = new Vector2(1080f, this.cameraSize * 2f);
		}
		else
		{
			// On a wider screen the height stays at 1920 and the width grows instead. For example,
			// 1536x2048 gives scale 1.3333 and a 1440x1920 canvas. A screen of exactly 1080x1920
			// lands here and gets 1080x1920.
			canvasSize = new Vector2(1920f / this.scale, 1920f);
		}
		// Every listed canvas gets the same size, so their layouts share one coordinate space. A
		// canvas added to the scene should get the same line.
		this.canvasBackground.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasButtonBack.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasButtonDDD.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasButtonShop.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasMain.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasGameTips.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasGame.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasQuad.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasImagesBottom.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasGameText.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasGameTextButton.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasBlack.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasSettings.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasBonusWord.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasLevel.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasShop.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasFreeCoins.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasTheme.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasBuyTheme.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasWord.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasTest.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasAnimation1.GetComponent<RectTransform>().sizeDelta = canvasSize;
		this.canvasAnimation2.GetComponent<RectTransform>().sizeDelta = canvasSize;
	}

	/// <summary>
	/// Order matters here. SetThemes fills CanvasTheme's unlock array and newTheme is loaded before
	/// SetUnlock runs, because SetUnlock calls AutoUnlockBackground, which reads that array and
	/// writes newTheme.
	/// </summary>
	private void Start()
	{
		// 解鎖背景 
		bool[] backgroundUnlock = this.LoadBackgroundUnlock(); // background_unlock 這個 bool 陣列內之 true 設置圖片現在不是鎖定
		this.canvasTheme.GetComponent<CanvasTheme>().SetThemes(this.themeCount, 0, backgroundUnlock);
		// 設定背景 
		int current = this.LoadCurrentBackground();
		this.ChangeBackground(current);
		// 設定關卡 
		this.canvasLevel.GetComponent<CanvasLevel>().SetChapters(this.chapter);
		this.controlGame.GetComponent<ControlGame>().SetChapters(this.chapter);
		this.isAllComplete = this.LoadIsAllComplete();
		this.isBuyAds = this.LoadIsBuyAds();
		// 設定 NEW 
		this.newTheme = this.LoadNewTheme();
		// 設定解鎖 
		int unlock = this.LoadUnlock();
		// unlockLevel is still 0 at this point, so any non-negative saved value passes SetUnlock's
		// check. That refreshes the level list and the theme unlocks at launch.
		this.SetUnlock(unlock);
		// The current level starts at the highest unlocked level.
		this.SetLevel(unlock);
		// This replaces the 100 set in Awake; LoadGold itself returns 100 when the file is empty.
		this.gold = this.LoadGold();
		this.resetCount = this.LoadResetCount();
		this.hintCount = this.LoadHintCount();
		this.magnifierCount = this.LoadMagnifierCount();
		this.canvasButtonShop.GetComponent<CanvasButtonShop>().SetGold(this.gold); // LOAD 出金幣並顯示出來 
		// DisplayCanvasMain takes its animated path while isCanvasGame is true, so setting it here
		// makes the first menu display animate.
		this.isCanvasGame = true;
		this.DisplayCanvasMain();
		// 設定隱藏 
		this.canvasLevel.GetComponent<CanvasMessageMox>().Hide();
		this.canvasTheme.GetComponent<CanvasMessageMox>().Hide();
		this.canvasShop.GetComponent<CanvasMessageMox>().Hide();
		// 設定顯示 
		this.canvasBackground.GetComponent<CanvasBackground>().Display();
		// Restores the NEW markers that AutoUnlockBackground saved; ClearNewTheme removes them one
		// at a time.
		for (int i = 0; i < this.newTheme.Length; i++)
		{
			if (this.newTheme[i])
			{
				this.canvasTheme.GetComponent<CanvasTheme>().SetNew(i);
			}
		}
	}

	/// <summary>
	/// Escape is ignored while the game reports an operation in progress. Otherwise the first
	/// matching case wins: quit on the main menu, press Next in the game text, cancel the buy-theme
	/// prompt, close the bonus word panel, or else step back through CanvasBack.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && !this.IsOperate()) // ESC 鍵
		{
			if (this.isCanvasMainNow) // 在主選單時按下 ESC 鍵等於退出遊戲
			{
				Application.Quit();
			}
			else if (this.isShowNext && this.messageBox != this.canvasWord)
			{
				// Next is pressed only while its button is interactable, so Escape cannot act on a
				// disabled Next.
				if (this.canvasGameText.GetComponent<CanvasGameText>().GetButtonNextInteractable())
				{
					this.canvasGameText.GetComponent<CanvasGameText>().PressButtonNext();
					this.controlGame.GetComponent<ControlGame>().ClearInvoke();
				}
			}
			else if (this.isShowCanvasBuyTheme && !this.isCanvasShop && !this.isCanvasFreeCoins)
			{
				this.canvasBuyTheme.GetComponent<CanvasBuyTheme>().PressButtonNo();
				this.controlGame.GetComponent<ControlGame>().ClearInvoke();
			}
			else if (this.isShowBonusWord)
			{
				this.canvasBonusWord.GetComponent<CanvasBonusWord>().Hide();
				this.controlGame.GetComponent<ControlGame>().ClearInvoke();
			}
			else
			{
				this.CanvasBack();
				this.controlGame.GetComponent<ControlGame>().ClearInvoke();
			}
		}
	}

	public bool IsOperate()
	{
		// Delegates to the ControlGame component cached in Awake.
		return this.game.IsOperate();
	}

	public void CheckBanner()
	{
		// Shifts the bottom buttons for a banner only when the RemoveAds PlayerPrefs key is 0 or
		// missing.
		if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
		{
			this.OpenBanner();
		}
	}

	public void OpenBanner()
	{
		// Converts 150 screen pixels to canvas units. On a 720x1280 screen the canvas is 1920
		// tall, so bottom = 150 / 1280 * 1920 = 225. The float literal keeps the division from
		// being integer division.
		float bottom = 150f / Screen.height * this.canvasMain.GetComponent<RectTransform>().sizeDelta.y;
		this.MoveBottomButton(bottom);
	}

	public void CloseBanner()
	{
		// Computes the same offset as OpenBanner so the values passed to MoveBottomButton and
		// ResetBottomButton match.
		float bottom = 150f / Screen.height * this.canvasMain.GetComponent<RectTransform>().sizeDelta.y;
		this.ResetBottomButton(bottom);
	}

	/// <summary>
	/// The unlock level is only ever raised, never lowered; an equal value still rewrites
	/// game_unlock.txt and rechecks theme unlocks. For example, at 12, SetUnlock(10) does nothing
	/// and SetUnlock(13) saves 13 and may unlock backgrounds.
	/// </summary>
	public void SetUnlock(int unlock)
	{
		if (this.unlockLevel <= unlock)
		{
			this.unlockLevel = unlock;
			this.SaveUnlock(this.unlockLevel);
			this.canvasLevel.GetComponent<CanvasLevel>().SetUnlockLevel(this.unlockLevel);
			this.AutoUnlockBackground();
		}
	}

	public int GetUnlock()
	{
		return this.unlockLevel;
	}

	/// <summary>
	/// Works in two stages. First it closes messageBox according to which panel it is; then it
	/// picks where to go from canvasPrevious. Only the word branch and the generic branch clear
	/// messageBox, so after closing the shop messageBox still equals canvasShop and the second
	/// stage takes the shop path.
	/// </summary>
	public void CanvasBack()
	{
		this.controlSound.GetComponent<ControlSound>().PlaySoundOut();
		if (this.messageBox != null)
		{
			if (this.messageBox == this.canvasShop)
			{
				this.messageBox.GetComponent<CanvasMessageMox>().Hide();
			}
			else if (this.messageBox == this.canvasLevel)
			{
				// The level and theme lists stop their auto behaviour and any ScrollRect inertia
				// before hiding, so nothing keeps moving while they are hidden.
				this.canvasLevel.GetComponent<CanvasLevel>().DisableAutoAll();
				this.canvasLevel.GetComponent<ScrollRect>().StopMovement();
				this.messageBox.GetComponent<CanvasMessageMox>().Hide();
			}
			else if (this.messageBox == this.canvasTheme)
			{
				this.canvasTheme.GetComponent<CanvasTheme>().DisableAutoAll();
				this.canvasTheme.GetComponent<ScrollRect>().StopMovement();
				this.messageBox.GetComponent<CanvasMessageMox>().Hide();
			}
			else if (this.messageBox == this.canvasWord)
			{
				// HideCanvasWord clears messageBox and marks the game screen active again, and
				// ControlGame is told the word panel is closed.
				this.HideCanvasWord();
				this.controlGame.GetComponent<ControlGame>().SetIsShowWord(false);
			}
			else
			{
				this.messageBox.GetComponent<CanvasMessageMox>().Hide();
				this.messageBox = null;
			}
		}
		// Outside the shop, this returns to the screen recorded in canvasPrevious. If that is none
		// of main, game or theme, only the panel closing above happens.
		if (this.messageBox != this.canvasShop)
		{
			// Returning to the menu also stops the game and cancels any pending step of the
			// tips-to-game chain, so a delayed game screen cannot appear over the menu.
			if (this.canvasPrevious == this.canvasMain)
			{
				this.canvasBlack.GetComponent<CanvasBlack>().Disapper();
				this.DisplayCanvasMain();
				this.canvasGameText.GetComponent<CanvasGameText>().ClearCompleteText(this.disableTime);
				this.controlGame.GetComponent<ControlGame>().GameStop();

				// CancelInvoke matches by method name string, so renaming DisplayCanvasGame,
				// DisplayCanvasGameNow or DisplayCanvasGameText would stop these cancels from
				// matching.
				this.CancelInvoke("DisplayCanvasGame");
				this.CancelInvoke("DisplayCanvasGameNow");
				this.CancelInvoke("DisplayCanvasGameText");
			}
			else if (this.canvasPrevious == this.canvasGame)
			{
				this.ShowCanvasGame();
				// canvasPrevious falls back to the main menu after each return, so a second Back
				// goes to the menu.
				this.canvasPrevious = this.canvasMain;
				this.canvasBlack.GetComponent<CanvasBlack>().Disapper();
			}
			else if (this.canvasPrevious == this.canvasTheme)
			{
				this.messageBox = this.canvasTheme;
				// If a buy-theme prompt was open under the closed panel, its UI is shown again
				// instead of the list, and the back button stays hidden as it was in
				// ShowCanvasBuyTheme.
				if (this.isShowCanvasBuyTheme)
				{
					this.isCanvasTheme = true;
					this.isCanvasFreeCoins = false;
					this.canvasButtonBack.GetComponent<CanvasButtonBack>().Disapper();
					this.canvasBuyTheme.GetComponent<CanvasBuyTheme>().DisplayUI();
					this.canvasButtonShop.GetComponent<CanvasButtonShop>().Display();
				}
				else
				{
					this.isCanvasTheme = true;
					this.isCanvasFreeCoins = false;
					this.canvasTheme.GetComponent<CanvasAlpha>().Display();
					this.canvasButtonShop.GetComponent<CanvasButtonShop>().Display();
					// Order 50 puts the theme list back above the buy-theme canvas at 49.
					this.canvasTheme.GetComponent<Canvas>().sortingOrder = 50;
					this.EnableCanvasButtonBack();
					this.canvasButtonBack.GetComponent<CanvasButtonBack>().Display();
				}
				this.canvasPrevious = this.canvasMain;
			}
		}
		else if (this.IsRewardLoaded())
		{
			this.ShowCanvasFreeCoins();
		}
		else if (this.canvasPrevious == this.canvasMain)
		{
			this.canvasBlack.GetComponent<CanvasBlack>().Disapper();
			this.DisplayCanvasMain();
			this.canvasGameText.GetComponent<CanvasGameText>().ClearCompleteText(this.disableTime);
			this.controlGame.GetComponent<ControlGame>().GameStop();

			this.CancelInvoke("DisplayCanvasGame");
			this.CancelInvoke("DisplayCanvasGameNow");
			this.CancelInvoke("DisplayCanvasGameText");
		}
		else if (this.canvasPrevious == this.canvasGame)
		{
			this.ShowCanvasGame();
			this.canvasPrevious = this.canvasMain;
			// messageBox still pointed at the shop, so this return clears it.
			this.messageBox = null;
		}
		else if (this.canvasPrevious == this.canvasTheme)
		{
			this.messageBox = this.canvasTheme;
			if (this.isShowCanvasBuyTheme)
			{
				this.isCanvasTheme = true;
				this.isCanvasFreeCoins = false;
				this.isCanvasShop = false;
				this.canvasButtonBack.GetComponent<CanvasButtonBack>().Disapper();
				this.canvasBuyTheme.GetComponent<CanvasBuyTheme>().DisplayUI();
				this.canvasButtonShop.GetComponent<CanvasButtonShop>().Display();
			}
			else
			{
				this.isCanvasTheme = true;
				this.isCanvasFreeCoins = false;
				this.isCanvasShop = false;
				this.canvasTheme.GetComponent<CanvasAlpha>().Display();
				this.canvasButtonShop.GetComponent<CanvasButtonShop>().Display();
				this.canvasTheme.GetComponent<Canvas>().sortingOrder = 50;
				this.EnableCanvasButtonBack();
				this.canvasButtonBack.GetComponent<CanvasButtonBack>().Display();
			}
			this.canvasPrevious = this.canvasMain;
		}
	}

	public bool IsCanvasShop()
	{
		return this.isCanvasShop;
	}

	public bool IsCanvasGame()
	{
		return this.isCanvasGame;
	}

	public bool IsCanvasMain()
	{
		return this.isCanvasMain;
	}

	public bool IsCanvasTheme()
	{
		return this.isCanvasTheme;
	}

	public bool IsCanvasFreeCoins()
	{
		return this.isCanvasFreeCoins;
	}

	/// <summary>
	/// Sets the screen CanvasBack returns to. It resets to canvasMain after a return to the game or
	/// theme screen.
	/// </summary>
	public void SetPreviousCanvas(GameObject canvas)
	{
		this.canvasPrevious = canvas;
	}

	public void SetIsShowNext(bool flag)
	{
		this.isShowNext = flag;
	}

	public void SetIsShowBonusWord(bool flag)
	{
		this.isShowBonusWord = flag;
	}

	public void SetIsBuyAds(bool flag)
	{
		this.isBuyAds = flag;
		// Stored as a single raw byte in game_ads.txt and read back by LoadIsBuyAds in Start.
		this.SaveIsBuyAds(this.isBuyAds);
	}

	public bool IsMoveBottom()
	{
		return this.isMoveBottom;
	}

	public void DisplayCanvasMain()
	{
		// The menu animates in only when coming from the game screen, because isCanvasGame is read
		// before being cleared below.
		if (this.isCanvasGame)
		{
			this.canvasMain.GetComponent<CanvasMain>().Display();
		}
		else
		{
			this.canvasMain.GetComponent<CanvasMain>().DisplayWithoutAnimation();
		}
		this.controlSound.GetComponent<ControlSound>().SetCurrentMusicMain();
		this.isCanvasMain = true;
		this.isCanvasMainNow = true;
		this.isCanvasGame = false;
		this.isCanvasTheme = false;
		this.isCanvasFreeCoins = false;
		this.isCanvasShop = false;
		// The menu shows the unlocked level, while the level list is told the current level.
		this.canvasMain.GetComponent<CanvasMain>().SetLevel(this.unlockLevel);
		this.canvasLevel.GetComponent<CanvasLevel>().SetLevel(this.level);
		this.canvasButtonBack.GetComponent<CanvasButtonBack>().Disapper();
		this.canvasButtonDDD.GetComponent<CanvasButtonDDD>().Display();
		this.canvasButtonShop.GetComponent<CanvasButtonShop>().Display();
		this.canvasGameTips.GetComponent<CanvasGameTips>().Disapper();
		this.canvasGame.GetComponent<CanvasGame>().Disapper();
		this.canvasQuad.GetComponent<CanvasQuad>().Disapper();
		this.canvasImagesBottom.GetComponent<CanvasImagesBottom>().Disapper();
		this.canvasGameText.GetComponent<CanvasGameText>().Disapper();
	}

	/// <summary>
	/// The new total is shown on the shop button and written to game_gold.txt right away, so the
	/// file matches gold after each call. Bonus does the same with addition.
	/// </summary>
	public void Pay(int i)
	{
		this.gold -= i;
		this.canvasButtonShop.GetComponent<CanvasButtonShop>().SetGold(this.gold);
		this.SaveGold(this.gold);
	}

	public void Bonus(int i)
	{
		this.gold += i;
		this.canvasButtonShop.GetComponent<CanvasButtonShop>().SetGold(this.gold);
		this.SaveGold(this.gold);
	}

	public int GetGold()
	{
		return this.gold;
	}

	/// <summary>
	/// Sets only the current level index and does not save it. It indexes tips and listStrings, so
	/// it must be below the number of lines LoadWords read.
	/// </summary>
	public void SetLevel(int param)
	{
		this.level = param;
	}

	public int GetLevel()
	{
		return this.level;
	}

	/// <summary>
	/// Returns the live list rather than a copy, so changes made through it affect this class.
	/// </summary>
	public List<string> GetTips()
	{
		return this.tips;
	}

	public void SetIsAllComplete(bool flag)
	{
		this.isAllComplete = flag;
		this.SaveIsAllComplete(this.isAllComplete);
	}

	public bool GetIsAllComplete()
	{
		return this.isAllComplete;
	}

	/// <summary>
	/// First step of starting a level: it closes any open panel, shows the tip for level, and
	/// schedules DisplayCanvasGame two seconds later. canvasLevel is stopped whichever panel
	/// messageBox holds.
	/// </summary>
	public void DisplayCanvasGameTips()
	{
		this.controlSound.GetComponent<ControlSound>().PlaySoundStart();
		if (this.messageBox != null)
		{
			this.canvasLevel.GetComponent<CanvasLevel>().DisableAutoAll();
			this.canvasLevel.GetComponent<ScrollRect>().StopMovement();
			this.messageBox.GetComponent<CanvasMessageMox>().Hide();
			this.messageBox = null;
		}
		this.isCanvasMain = false;
		this.isCanvasMainNow = false;
		this.isCanvasGame = false;
		this.isCanvasTheme = false;
		this.isCanvasShop = false;
		this.EnableCanvasButtonBack();
		this.EnableCanvasGameTips();
		this.canvasMain.GetComponent<CanvasMain>().Disapper();
		this.canvasButtonDDD.GetComponent<CanvasButtonDDD>().Disapper();
		this.canvasButtonShop.GetComponent<CanvasButtonShop>().Display();
		this.canvasButtonBack.GetComponent<CanvasButtonBack>().Display();
		// tips[level] throws ArgumentOutOfRangeException when level is not below the number of
		// loaded lines.
		this.canvasGameTips.GetComponent<CanvasGameTips>().Display(this.tips[this.level]);
		this.canvasGameText.GetComponent<CanvasGameText>().Disapper();
		this.canvasImagesBottom.GetComponent<CanvasImagesBottom>().Display();
		this.canvasImagesBottom.GetComponent<Canvas>().sortingOrder = 2;
		// This call is pending for two seconds; CanvasBack cancels it if the player backs out to
		// the menu in that time.
		this.Invoke("DisplayCanvasGame", 2f);
	}

	/// <summary>
	/// Second step: starts ControlGame with the level's word list and prepares the game text. Then,
	/// after 1.5 seconds, it shows the game canvas and the text at the same time.
	/// </summary>
	public void DisplayCanvasGame()
	{
		this.controlSound.GetComponent<ControlSound>().SetCurrentMusicGame();
		this.isCanvasMain = false;
		this.isCanvasMainNow = false;
		this.isCanvasGame = true;
		this.isCanvasTheme = false;
		this.isCanvasFreeCoins = false;
		this.isCanvasShop = false;
		this.EnableCanvasButtonBack();
		this.EnableCanvasGame();
		this.canvasMain.GetComponent<CanvasMain>().Disapper();
		this.canvasButtonBack.GetComponent<CanvasButtonBack>().Display();
		this.canvasButtonDDD.GetComponent<CanvasButtonDDD>().Disapper();
		this.canvasButtonShop.GetComponent<CanvasButtonShop>().Display();
		this.canvasGameTips.GetComponent<CanvasGameTips>().Disapper();
		this.canvasQuad.GetComponent<CanvasQuad>().Display();
		this.canvasImagesBottom.GetComponent<CanvasImagesBottom>().Display();
		this.controlGame.GetComponent<ControlGame>().GameStart(this.listStrings[this.level]);
		this.canvasGameText.GetComponent<CanvasGameText>().SetText(this.level, this.tips[this.level]);
		this.Invoke("DisplayCanvasGameNow", 1.5f);
		this.Invoke("DisplayCanvasGameText", 1.5f);
	}

	public void DisplayCanvasGameNow()
	{
		this.canvasGame.GetComponent<CanvasGame>().Display();
	}

	/// <summary>
	/// Resumes a level that is already running without restarting it. The game canvas and back
	/// button are shown only if ControlGame reports it has started. It also tells ControlGame the
	/// shop is closed, undoing ShowCanvasShop.
	/// </summary>
	public void ShowCanvasGame()
	{
		this.isCanvasMain = false;
		this.isCanvasMainNow = false;
		this.isCanvasGame = true;
		this.isCanvasTheme = false;
		this.isCanvasFreeCoins = false;
		this.isCanvasShop = false;
		this.controlGame.GetComponent<ControlGame>().SetIsShowShop(false);
		if (this.controlGame.GetComponent<ControlGame>().IsStart())
		{
			this.EnableCanvasButtonBack();
			this.EnableCanvasGame();
			this.canvasGame.GetComponent<CanvasGame>().Display();
			this.canvasButtonBack.GetComponent<CanvasButtonBack>().Display();
		}
		this.canvasMain.GetComponent<CanvasMain>().Disapper();
		this.canvasButtonDDD.GetComponent<CanvasButtonDDD>().Disapper();
		this.canvasButtonShop.GetComponent<CanvasButtonShop>().Display();
		this.canvasGameTips.GetComponent<CanvasGameTips>().Disapper();
		this.canvasGameText.GetComponent<CanvasGameText>().Display();
		this.canvasQuad.GetComponent<CanvasQuad>().Display();
		this.canvasImagesBottom.GetComponent<CanvasImagesBottom>().Display();
	}

	/// <summary>
	/// Hides the play area but keeps the back button, for when the shop opens over a level.
	/// isCanvasShop is left as the caller set it.
	/// </summary>
	public void HideCanvasGame()
	{
		this.isCanvasMain = false;
		this.isCanvasMainNow = false;
		this.isCanvasGame = false;
		this.isCanvasTheme = false;
		this.isCanvasFreeCoins = false;
		this.EnableCanvasButtonBack();
		this.EnableCanvasGame();
		this.canvasMain.GetComponent<CanvasMain>().Disapper();
		this.canvasButtonBack.GetComponent<CanvasButtonBack>().Display();
		this.canvasButtonDDD.GetComponent<CanvasButtonDDD>().Disapper();
		this.canvasGameTips.GetComponent<CanvasGameTips>().Disapper();
		this.canvasGame.GetComponent<CanvasGame>().Disapper();
		this.canvasQuad.GetComponent<CanvasQuad>().Disapper();
	}

	public void DisplayCanvasGameText()
	{
		this.canvasGameText.GetComponent<CanvasGameText>().Display(this.level, this.tips[this.level]);
	}

	/// <summary>
	/// A higher sortingOrder draws on top. The game canvases at 3 sit above the bottom images at 2
	/// and below the back button at 100.
	/// </summary>
	public void EnableCanvasGame()
	{
		this.canvasGame.GetComponent<Canvas>().sortingOrder = 3;
		this.canvasGameText.GetComponent<Canvas>().sortingOrder = 3;
		this.canvasQuad.GetComponent<Canvas>().sortingOrder = 3;
		this.canvasImagesBottom.GetComponent<Canvas>().sortingOrder = 2;
	}

	public void EnableCanvasGameTips()
	{
		this.canvasGameTips.GetComponent<Canvas>().sortingOrder = 2;
	}

	public void EnableCanvasButtonBack()
	{
		this.canvasButtonBack.GetComponent<Canvas>().sortingOrder = 100;
	}

	public void DisableCanvasGame()
	{
		// An order of -1 pushes these canvases behind any canvas with order 0 or more.
		this.canvasGame.GetComponent<Canvas>().sortingOrder = -1;
		this.canvasGameText.GetComponent<Canvas>().sortingOrder = -1;
		this.canvasQuad.GetComponent<Canvas>().sortingOrder = -1;
		this.canvasImagesBottom.GetComponent<Canvas>().sortingOrder = -1;
	}

	public void DisableCanvasGameTips()
	{
		this.canvasGameTips.GetComponent<Canvas>().sortingOrder = -1;
	}

	public void DisableCanvasButtonBack()
	{
		this.canvasButtonBack.GetComponent<Canvas>().sortingOrder = -1;
	}

	/// <summary>
	/// Opens settings as a message box at order 302, above the back button's 100, and shows
	/// canvasBlack. CanvasBack closes it through its generic branch, which also clears messageBox.
	/// </summary>
	public void ShowCanvasSettings()
	{
		this.controlSound.GetComponent<ControlSound>().PlaySoundIn();
		this.isCanvasMain = false;
		this.isCanvasMainNow = false;
		this.isCanvasGame = false;
		this.isCanvasTheme = false;
		this.isCanvasShop = false;
		this.isCanvasFreeCoins = false;
		this.messageBox = this.canvasSettings;
		this.EnableCanvasButtonBack();
		this.messageBox.GetComponent<CanvasMessageMox>().SetOrder(302);
		this.messageBox.GetComponent<CanvasMessageMox>().Show();
		this.canvasGameTips.GetComponent<CanvasGameTips>().Disapper();
		this.canvasGame.GetComponent<CanvasGame>().Disapper();
		this.canvasGameText.GetComponent<CanvasGameText>().Disapper();
		this.canvasBlack.GetComponent<CanvasBlack>().Display();
	}

	/// <summary>
	/// Scrolls the level list to the current level and starts its auto behaviour; CanvasBack stops
	/// both before hiding. Unlike most screens, this one hides the shop button.
	/// </summary>
	public void ShowCanvasLevel()
	{
		this.controlSound.GetComponent<ControlSound>().PlaySoundIn();
		this.isCanvasMain = false;
		this.isCanvasMainNow = false;
		this.isCanvasGame = false;
		this.isCanvasTheme = false;
		this.isCanvasFreeCoins = false;
		this.isCanvasShop = false;
		this.messageBox = this.canvasLevel;
		this.EnableCanvasButtonBack();
		this.messageBox.GetComponent<CanvasMessageMox>().Show();
		this.canvasMain.GetComponent<CanvasMain>().Disapper();
		this.canvasButtonBack.GetComponent<CanvasButtonBack>().Display();
		this.canvasButtonDDD.GetComponent<CanvasButtonDDD>().Disapper();
		this.canvasButtonShop.GetComponent<CanvasButtonShop>().Disapper();
		this.canvasGameTips.GetComponent<CanvasGameTips>().Disapper();
		this.canvasGame.GetComponent<CanvasGame>().Disapper();
		this.canvasGameText.GetComponent<CanvasGameText>().Disapper();
		this.canvasLevel.GetComponent<CanvasLevel>().MovePlane(this.level);
		this.canvasLevel.GetComponent<CanvasLevel>().EnableAutoAll();
	}

	/// <summary>
	/// The shop opens over whichever of game, main or theme is active, and each branch hides that
	/// screen's parts. If none of those three flags is set, only the flags change and the shop list
	/// is reset.
	/// </summary>
	public void ShowCanvasShop()
	{
		// isCanvasGame, isCanvasMain and isCanvasTheme are not cleared here, so the branches below
		// still see the screen that was active before the shop.
		isCanvasMainNow = false;
		this.isCanvasFreeCoins = false;
		this.isCanvasShop = true;
		this.controlSound.GetComponent<ControlSound>().PlaySoundIn();
		this.canvasShop.GetComponent<CanvasShop>().ResetPlaneShop();
		if (this.isCanvasGame)
		{
			this.isCanvasGame = false;
			// ControlGame is told the shop is over the level; ShowCanvasGame sets this back to
			// false.
			this.controlGame.GetComponent<ControlGame>().SetIsShowShop(true);
			this.HideCanvasGame();
			this.messageBox = this.canvasShop;
			this.EnableCanvasButtonBack();
			this.messageBox.GetComponent<CanvasMessageMox>().Show();
			this.canvasMain.GetComponent<CanvasMain>().Disapper();
			this.canvasButtonBack.GetComponent<CanvasButtonBack>().Display();
			this.canvasButtonDDD.GetComponent<CanvasButtonDDD>().Disapper();
			this.canvasButtonShop.GetComponent<CanvasButtonShop>().Display();
			this.canvasGameTips.GetComponent<CanvasGameTips>().Disapper();
			this.canvasGame.GetComponent<CanvasGame>().Disapper();
			this.canvasQuad.GetComponent<CanvasQuad>().Disapper();
			this.canvasGameText.GetComponent<CanvasGameText>().Disapper();
			this.canvasImagesBottom.GetComponent<CanvasImagesBottom>().Disapper();

			// Cancels the pending display steps, which would otherwise reshow the game canvas and
			// text under the shop.
			this.CancelInvoke("DisplayCanvasGameNow");
			this.CancelInvoke("DisplayCanvasGameText");
		}
		else if (this.isCanvasMain)
		{
			this.messageBox = this.canvasShop;
			this.EnableCanvasButtonBack();
			this.messageBox.GetComponent<CanvasMessageMox>().Show();
			this.canvasMain.GetComponent<CanvasMain>().Disapper();
			this.canvasButtonBack.GetComponent<CanvasButtonBack>().Display();
			this.canvasButtonDDD.GetComponent<CanvasButtonDDD>().Disapper();
			this.canvasButtonShop.GetComponent<CanvasButtonShop>().Display();
			this.canvasGameTips.GetComponent<CanvasGameTips>().Disapper();
			this.canvasGame.GetComponent<CanvasGame>().Disapper();
			this.canvasQuad.GetComponent<CanvasQuad>().Disapper();
			this.canvasGameText.GetComponent<CanvasGameText>().Disapper();
		}
		else if (this.isCanvasTheme)
		{
			this.EnableCanvasButtonBack();
			this.messageBox = this.canvasShop;
			this.messageBox.GetComponent<CanvasMessageMox>().Show();
			this.canvasMain.GetComponent<CanvasMain>().Disapper();
			this.canvasButtonBack.GetComponent<CanvasButtonBack>().Display();
			this.canvasButtonDDD.GetComponent<CanvasButtonDDD>().Disapper();
			this.canvasButtonShop.GetComponent<CanvasButtonShop>().Display();
			this.canvasGameTips.GetComponent<CanvasGameTips>().Disapper();
			this.canvasGame.GetComponent<CanvasGame>().Disapper();
			this.canvasQuad.GetComponent<CanvasQuad>().Disapper();
			this.canvasGameText.GetComponent<CanvasGameText>().Disapper();
			this.canvasTheme.GetComponent<CanvasAlpha>().Disapper();
			this.canvasBuyTheme.GetComponent<CanvasBuyTheme>().DisapperUI();
		}
	}

	public void ShowCanvasTheme()
	{
		// Clearing this makes CanvasBack and Escape treat the theme list, not a purchase prompt,
		// as the screen underneath.
		this.isShowCanvasBuyTheme = false;
		this.controlSound.GetComponent<ControlSound>().PlaySoundIn();
		this.isCanvasMain = false;
		this.isCanvasMainNow = false;
		this.isCanvasGame = false;
		this.isCanvasTheme = true;
		this.isCanvasFreeCoins = false;
		this.isCanvasShop = false;
		this.canvasTheme.GetComponent<CanvasTheme>().ResetPlaneTheme();
		this.messageBox = this.canvasTheme;
		this.EnableCanvasButtonBack();
		this.messageBox.GetComponent<CanvasMessageMox>().Show();
		this.canvasMain.GetComponent<CanvasMain>().Disapper();
		this.canvasButtonBack.GetComponent<CanvasButtonBack>().Display();
		this.canvasButtonDDD.GetComponent<CanvasButtonDDD>().Disapper();
		this.canvasButtonShop.GetComponent<CanvasButtonShop>().Display();
		this.canvasGameTips.GetComponent<CanvasGameTips>().Disapper();
		this.canvasGame.GetComponent<CanvasGame>().Disapper();
		this.canvasGameText.GetComponent<CanvasGameText>().Disapper();
		this.canvasTheme.GetComponent<CanvasTheme>().EnableAutoAll();
		this.canvasTheme.GetComponent<CanvasTheme>().MovePlane(this.level);
	}

	public void DisableCanvasTheme()
	{
		this.canvasTheme.GetComponent<Canvas>().sortingOrder = -1;
	}

	/// <summary>
	/// count is the theme index. It selects the preview and the price string from
	/// CanvasBackground.GetPrice, which must parse as an integer.
	/// </summary>
	public void ShowCanvasBuyTheme(Sprite sprite, int count)
	{
		this.isCanvasTheme = true;
		this.isCanvasMainNow = false;
		this.isShowCanvasBuyTheme = true;
		this.isCanvasShop = false;
		this.isCanvasFreeCoins = false;
		int price = Convert.ToInt32(this.canvasBackground.GetComponent<CanvasBackground>().GetPrice()[count]);
		this.canvasTheme.GetComponent<CanvasAlpha>().Disapper();
		// Order 49 places the prompt just under the theme list's 50; the list's CanvasAlpha is
		// hidden above.
		this.canvasBuyTheme.GetComponent<Canvas>().sortingOrder = 49;
		this.canvasBuyTheme.GetComponent<CanvasGroup>().alpha = 0f;
		this.canvasBuyTheme.GetComponent<CanvasBuyTheme>().SetImagePreview(count);
		this.canvasBuyTheme.GetComponent<CanvasAlpha>().Display();
		this.canvasBuyTheme.GetComponent<CanvasBuyTheme>().DisplayUI();
		this.canvasBuyTheme.GetComponent<CanvasBuyTheme>().SetCount(count);
		this.canvasBuyTheme.GetComponent<CanvasBuyTheme>().SetPrice(price);
		this.canvasButtonBack.GetComponent<CanvasButtonBack>().Disapper();
		this.canvasBackground.GetComponent<CanvasBackground>().Disapeer();
	}

	/// <summary>
	/// Reverses ShowCanvasBuyTheme: the list comes back at order 50, the back button returns, and
	/// the background is shown again.
	/// </summary>
	public void HideCanvasBuyTheme()
	{
		this.isCanvasTheme = true;
		this.isCanvasMainNow = false;
		this.isShowCanvasBuyTheme = false;
		this.isCanvasFreeCoins = false;
		this.EnableCanvasButtonBack();
		this.canvasTheme.GetComponent<Canvas>().sortingOrder = 50;
		this.canvasTheme.GetComponent<CanvasAlpha>().Display();
		this.canvasBuyTheme.GetComponent<CanvasAlpha>().Disapper();
		this.canvasButtonBack.GetComponent<CanvasButtonBack>().Display();
		this.canvasBackground.GetComponent<CanvasBackground>().Display();
	}

	public void DisableCanvasBuyTheme()
	{
		this.canvasBuyTheme.GetComponent<Canvas>().sortingOrder = -1;
	}

	/// <summary>
	/// The back button is hidden on this panel. Escape still reaches CanvasBack, whose generic
	/// branch hides the panel and clears messageBox.
	/// </summary>
	public void ShowCanvasFreeCoins()
	{
		this.isCanvasMain = false;
		this.isCanvasMainNow = false;
		this.isCanvasGame = false;
		this.isCanvasTheme = false;
		this.isCanvasFreeCoins = true;
		this.isCanvasShop = false;
		this.messageBox = this.canvasFreeCoins;
		this.EnableCanvasButtonBack();
		this.canvasFreeCoins.GetComponent<CanvasFreeCoins>().SetImageVideo();
		this.messageBox.GetComponent<CanvasMessageMox>().Show();
		this.canvasMain.GetComponent<CanvasMain>().Disapper();
		this.canvasButtonBack.GetComponent<CanvasButtonBack>().Disapper();
		this.canvasButtonDDD.GetComponent<CanvasButtonDDD>().Disapper();
		this.canvasButtonShop.GetComponent<CanvasButtonShop>().Display();
		this.canvasGameTips.GetComponent<CanvasGameTips>().Disapper();
		this.canvasGame.GetComponent<CanvasGame>().Disapper();
		this.canvasQuad.GetComponent<CanvasQuad>().Disapper();
		this.canvasGameText.GetComponent<CanvasGameText>().Disapper();
	}

	/// <summary>
	/// Opens the word panel over a running level. canvasPrevious is set to the game so CanvasBack
	/// resumes the level, and ControlGame is told through SetIsShowWord.
	/// </summary>
	public void ShowCanvasWord(string s)
	{
		this.controlSound.GetComponent<ControlSound>().PlaySoundIn();
		this.canvasPrevious = this.canvasGame;
		this.isCanvasMain = false;
		this.isCanvasMainNow = false;
		this.isCanvasGame = false;
		this.isCanvasTheme = false;
		this.isCanvasFreeCoins = false;
		this.isCanvasShop = false;
		this.messageBox = this.canvasWord;
		this.canvasWord.GetComponent<CanvasWord>().MovePlane();
		this.canvasWord.GetComponent<CanvasWord>().SetWord(s);
		// Order 302 lifts the word panel above the back button's 100, as settings does.
		this.canvasWord.GetComponent<CanvasMessageMox>().SetOrder(302);
		this.messageBox.GetComponent<CanvasMessageMox>().Show();
		this.canvasBlack.GetComponent<CanvasBlack>().Display();
		this.controlGame.GetComponent<ControlGame>().SetIsShowWord(true);
	}

	/// <summary>
	/// Hides whatever panel messageBox holds and clears it, so messageBox must be set when this is
	/// called. It also marks the game screen active again.
	/// </summary>
	public void HideCanvasWord()
	{
		this.isCanvasMain = false;
		this.isCanvasMainNow = false;
		this.isCanvasGame = true;
		this.isCanvasTheme = false;
		this.isCanvasFreeCoins = false;
		this.messageBox.GetComponent<CanvasMessageMox>().Hide();
		this.messageBox = null;
	}

	/// <summary>
	/// Each Save method writes its number as decimal text with FileMode.Create, which truncates the
	/// file first. For example, saving 100 and then 99 leaves "99" with no leftover digit.
	/// </summary>
	public void SaveUnlock(int i)
	{
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_unlock.txt", FileMode.Create);
		string s = Convert.ToString(i);
		byte[] bytes = new UTF8Encoding().GetBytes(s);
		fileStream.Write(bytes, 0, bytes.Length);
		fileStream.Close();
	}

	public int LoadUnlock()
	{
		// OpenOrCreate makes an empty file on first run, and an empty file gives the default 0.
		// The whole file is parsed by Convert.ToInt32, so text that is not an integer throws
		// FormatException.
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_unlock.txt", FileMode.OpenOrCreate);
		int result = 0;
		if (fileStream.Length > 0)
		{
			byte[] bytes = new byte[fileStream.Length];
			fileStream.Read(bytes, 0, bytes.Length);
			string s = new UTF8Encoding().GetString(bytes);
			result = Convert.ToInt32(s);
		}
		fileStream.Close();
		return result;
	}

	public void SaveGold(int i)
	{
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_gold.txt", FileMode.Create);
		string s = Convert.ToString(i);
		byte[] bytes = new UTF8Encoding().GetBytes(s);
		fileStream.Write(bytes, 0, bytes.Length);
		fileStream.Close();
	}

	public int LoadGold()
	{
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_gold.txt", FileMode.OpenOrCreate);
		// Gold defaults to 100 when no value has been saved yet.
		int result = 100;
		if (fileStream.Length > 0)
		{
			byte[] bytes = new byte[fileStream.Length];
			fileStream.Read(bytes, 0, bytes.Length);
			string s = new UTF8Encoding().GetString(bytes);
			result = Convert.ToInt32(s);
		}
		fileStream.Close();
		return result;
	}

	public void LoadWords()
	{
		// Each non-empty line has the form "w1;w2;...-tip". Only the first two '-' fields are
		// used. A line without '-' throws on the fields[1] read.
		string text = Resources.Load("WordPilesLevel").ToString();
		// tips and listStrings are filled in step, one entry per line, so both are indexed by
		// level.
		this.tips = new List<string>();
		this.listStrings = new List<List<Word>>();
		List<Word> list = new List<Word>();
		// Lines are split on '\n' only and empty entries are dropped, so blank lines do not count
		// as levels and a '\r' stays on the end of the tip.
		foreach (string line in text.Split(new char[]
		{
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] fields = line.Split(new char[]
			{
				'-'
			}, StringSplitOptions.RemoveEmptyEntries);
			this.tips.Add(fields[1]);
			string[] words = fields[0].Split(new char[]
			{
				';'
			});
			list = new List<Word>();
			// index counts every word position, including dropped duplicates, so each Word keeps
			// its position in the original line.
			int index = 0;
			// For example, "cat;act;cat;tac-Pets" gives Word("cat",0), Word("act",1) and
			// Word("tac",3) with tip "Pets". The second "cat" is dropped, but position 2 is still
			// used up.
			for (int j = 0; j < words.Length; j++)
			{
				bool exists = false;
				foreach (Word word in list)
				{
					// The comparison is exact and case-sensitive.
					if (words[j] == word.word)
					{
						exists = true;
					}
				}
				if (!exists)
				{
					list.Add(new Word(words[j], index));
				}
				index++;
			}
			this.listStrings.Add(list);
		}
	}

	public void LoadBonus()
	{
		// The whole meaning dictionary is parsed into one JArray whose elements are read by their
		// "Word" and "PartOfSpeechMeanings" keys. The asset is unloaded after its text is taken,
		// and only the parsed copy is kept.
		UnityEngine.Object asset = Resources.Load("us_wordMeanings");
		string json = asset.ToString();
		Resources.UnloadAsset(asset);
		this.wordMeanings = JsonConvert.DeserializeObject<JArray>(json);
	}

	/// <summary>
	/// Reads space-separated words from game_word_list.txt and keys each one by its string hash
	/// code. A new or empty file gives an empty dictionary.
	/// </summary>
	public Dictionary<int, string> LoadWordList()
	{
		Dictionary<int, string> dictionary = new Dictionary<int, string>();
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_word_list.txt", FileMode.OpenOrCreate);
		if (fileStream.Length > 0)
		{
			byte[] bytes = new byte[fileStream.Length];
			fileStream.Read(bytes, 0, bytes.Length);
			string s = new UTF8Encoding().GetString(bytes);
			string[] words = s.Split(new char[]
			{
				' '
			});
			foreach (string word in words)
			{
				dictionary.Add(word.GetHashCode(), word);
			}
		}
		fileStream.Close();
		return dictionary;
	}

	/// <summary>
	/// Returns true only for a word that is not one of the current level's words and does appear in
	/// the meaning dictionary. The level check compares s exactly as given; the dictionary lookup
	/// lowercases s and scans every entry.
	/// </summary>
	public bool CompareListBonusWord(string s)
	{
		foreach (Word word in this.listStrings[this.level])
		{
			if (s == word.word)
			{
				return false;
			}
		}
		s = s.ToLower();
		IEnumerable<JToken> source = from x in this.wordMeanings
		where x["Word"].ToString() == s
		select x;
		return source.Count() > 0;
	}

	public void SaveResetCount(int count)
	{
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_reset.txt", FileMode.Create);
		string s = Convert.ToString(count);
		byte[] bytes = new UTF8Encoding().GetBytes(s);
		fileStream.Write(bytes, 0, bytes.Length);
		fileStream.Close();
	}

	public int LoadResetCount()
	{
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_reset.txt", FileMode.OpenOrCreate);
		int result = 0;
		if (fileStream.Length > 0)
		{
			byte[] bytes = new byte[fileStream.Length];
			fileStream.Read(bytes, 0, bytes.Length);
			string s = new UTF8Encoding().GetString(bytes);
			result = Convert.ToInt32(s);
		}
		fileStream.Close();
		return result;
	}

	public void SaveHintCount(int count)
	{
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_hint.txt", FileMode.Create);
		string s = Convert.ToString(count);
		byte[] bytes = new UTF8Encoding().GetBytes(s);
		fileStream.Write(bytes, 0, bytes.Length);
		fileStream.Close();
	}

	public int LoadHintCount()
	{
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_hint.txt", FileMode.OpenOrCreate);
		int result = 0;
		if (fileStream.Length > 0)
		{
			byte[] bytes = new byte[fileStream.Length];
			fileStream.Read(bytes, 0, bytes.Length);
			string s = new UTF8Encoding().GetString(bytes);
			result = Convert.ToInt32(s);
		}
		fileStream.Close();
		return result;
	}

	public void SaveMagnifierCount(int count)
	{
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_magnifier.txt", FileMode.Create);
		string s = Convert.ToString(count);
		byte[] bytes = new UTF8Encoding().GetBytes(s);
		fileStream.Write(bytes, 0, bytes.Length);
		fileStream.Close();
	}

	public int LoadMagnifierCount()
	{
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_magnifier.txt", FileMode.OpenOrCreate);
		int result = 0;
		if (fileStream.Length > 0)
		{
			byte[] bytes = new byte[fileStream.Length];
			fileStream.Read(bytes, 0, bytes.Length);
			string s = new UTF8Encoding().GetString(bytes);
			result = Convert.ToInt32(s);
		}
		fileStream.Close();
		return result;
	}

	public void SaveCurrentBackground(int count)
	{
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_theme.txt", FileMode.Create);
		string s = Convert.ToString(count);
		byte[] bytes = new UTF8Encoding().GetBytes(s);
		fileStream.Write(bytes, 0, bytes.Length);
		fileStream.Close();
	}

	/// <summary>
	/// Same text format as the other counters, but a file whose first character is NUL reads as
	/// background 0 rather than being parsed.
	/// </summary>
	public int LoadCurrentBackground()
	{
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_theme.txt", FileMode.OpenOrCreate);
		int result = 0;
		if (fileStream.Length > 0)
		{
			byte[] bytes = new byte[fileStream.Length];
			fileStream.Read(bytes, 0, bytes.Length);
			string s = new UTF8Encoding().GetString(bytes);
			if (s[0] == '\0')
			{
				result = 0;
			}
			else
			{
				result = Convert.ToInt32(s);
			}
		}
		fileStream.Close();
		return result;
	}

	/// <summary>
	/// Writes one byte per theme: 49 for unlocked and 48 for locked, the ASCII digits '1' and '0'.
	/// Three themes unlocked, locked, unlocked give the file text "101".
	/// </summary>
	public void SaveBackgroundUnlock(bool[] backgroundUnlock)
	{
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_theme_unlock.txt", FileMode.Create);
		byte[] bytes = new byte[backgroundUnlock.Length];
		for (int i = 0; i < bytes.Length; i++)
		{
			if (backgroundUnlock[i])
			{
				bytes[i] = 49;
			}
			else
			{
				bytes[i] = 48;
			}
		}
		fileStream.Write(bytes, 0, bytes.Length);
		fileStream.Close();
	}

	public bool[] LoadBackgroundUnlock()
	{
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_theme_unlock.txt", FileMode.OpenOrCreate);
		// Any byte other than 49 reads as locked.
		bool[] result = new bool[16];
		if (fileStream.Length > 0)
		{
			byte[] bytes = new byte[fileStream.Length];
			fileStream.Read(bytes, 0, bytes.Length);
			for (int i = 0; i < bytes.Length; i++)
			{
				if (bytes[i] == 49)
				{
					result[i] = true;
				}
				else
				{
					result[i] = false;
				}
			}
		}
		else
		{
			// With no saved data, 16 entries come back with only index 0 unlocked, so on a new
			// install the first background is available.
			bool[] defaults = new bool[16];
			defaults[0] = true;
			result = defaults;
		}
		fileStream.Close();
		return result;
	}

	/// <summary>
	/// Stores a raw byte 1 or 0, not a digit character as the theme unlock file does. SaveSound,
	/// SaveIsAllComplete and SaveIsBuyAds use the same format.
	/// </summary>
	public void SaveMusic(bool flag)
	{
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_music.txt", FileMode.Create);
		byte[] bytes = new byte[1];
		if (flag)
		{
			bytes[0] = 1;
		}
		else
		{
			bytes[0] = 0;
		}
		fileStream.Write(bytes, 0, bytes.Length);
		fileStream.Close();
	}

	public bool LoadMusic()
	{
		// Music defaults to on when the file is empty, and only the first byte is read.
		bool result = true;
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_music.txt", FileMode.OpenOrCreate);
		if (fileStream.Length > 0)
		{
			byte[] bytes = new byte[1];
			fileStream.Read(bytes, 0, bytes.Length);
			result = (bytes[0] == 1);
		}
		fileStream.Close();
		return result;
	}

	public void SaveSound(bool flag)
	{
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_sound.txt", FileMode.Create);
		byte[] bytes = new byte[1];
		if (flag)
		{
			bytes[0] = 1;
		}
		else
		{
			bytes[0] = 0;
		}
		fileStream.Write(bytes, 0, bytes.Length);
		fileStream.Close();
	}

	public bool LoadSound()
	{
		// Sound defaults to on when the file is empty.
		bool result = true;
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_sound.txt", FileMode.OpenOrCreate);
		if (fileStream.Length > 0)
		{
			byte[] bytes = new byte[1];
			fileStream.Read(bytes, 0, bytes.Length);
			result = (bytes[0] == 1);
		}
		fileStream.Close();
		return result;
	}

	public void SaveIsAllComplete(bool flag)
	{
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_complete.txt", FileMode.Create);
		byte[] bytes = new byte[1];
		if (flag)
		{
			bytes[0] = 1;
		}
		else
		{
			bytes[0] = 0;
		}
		fileStream.Write(bytes, 0, bytes.Length);
		fileStream.Close();
	}

	public bool LoadIsAllComplete()
	{
		// Defaults to false when nothing has been saved.
		bool result = false;
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_complete.txt", FileMode.OpenOrCreate);
		if (fileStream.Length > 0)
		{
			byte[] bytes = new byte[1];
			fileStream.Read(bytes, 0, bytes.Length);
			result = (bytes[0] == 1);
		}
		fileStream.Close();
		return result;
	}

	/// <summary>
	/// Writes one raw byte per theme, 1 for NEW and 0 otherwise, in newTheme's order.
	/// </summary>
	public void SaveNewTheme(bool[] news)
	{
		byte[] bytes = new byte[news.Length];
		for (int i = 0; i < bytes.Length; i++)
		{
			if (news[i])
			{
				bytes[i] = 1;
			}
			else
			{
				bytes[i] = 0;
			}
		}
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_new_theme.txt", FileMode.Create);
		fileStream.Write(bytes, 0, bytes.Length);
		fileStream.Close();
	}

	public bool[] LoadNewTheme()
	{
		// The result has themeCount (9) entries, regardless of how long the file is.
		bool[] result = new bool[this.themeCount];
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_new_theme.txt", FileMode.OpenOrCreate);
		if (fileStream.Length > 0)
		{
			byte[] bytes = new byte[fileStream.Length];
			fileStream.Read(bytes, 0, bytes.Length);
			for (int i = 0; i < bytes.Length; i++)
			{
				// Only byte value 1 marks a theme as NEW.
				if (bytes[i] == 1)
				{
					result[i] = true;
				}
				else
				{
					result[i] = false;
				}
			}
		}
		fileStream.Close();
		return result;
	}

	public void SaveIsBuyAds(bool flag)
	{
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_ads.txt", FileMode.Create);
		byte[] bytes = new byte[1];
		if (flag)
		{
			bytes[0] = 1;
		}
		else
		{
			bytes[0] = 0;
		}
		fileStream.Write(bytes, 0, bytes.Length);
		fileStream.Close();
	}

	public bool LoadIsBuyAds()
	{
		bool result = false;
		FileStream fileStream = new FileStream(Application.persistentDataPath + "/game_ads.txt", FileMode.OpenOrCreate);
		if (fileStream.Length > 0)
		{
			byte[] bytes = new byte[1];
			fileStream.Read(bytes, 0, bytes.Length);
			result = (bytes[0] == 1);
		}
		fileStream.Close();
		return result;
	}

	/// <summary>
	/// Each item count setter stores the new total and writes it at once, to game_reset.txt,
	/// game_hint.txt or game_magnifier.txt.
	/// </summary>
	public void SetResetCount(int count)
	{
		this.resetCount = count;
		this.SaveResetCount(this.resetCount);
	}

	public int GetResetCount()
	{
		return this.resetCount;
	}

	public void SetHintCount(int count)
	{
		this.hintCount = count;
		this.SaveHintCount(this.hintCount);
	}

	public int GetHintCount()
	{
		return this.hintCount;
	}

	public void SetMagnifierCount(int count)
	{
		this.magnifierCount = count;
		this.SaveMagnifierCount(this.magnifierCount);
	}

	public int GetMagnifierCount()
	{
		return this.magnifierCount;
	}

	/// <summary>
	/// Saves the choice first, then moves the theme list's current marker and swaps the visible
	/// background.
	/// </summary>
	public void ChangeBackground(int no)
	{
		this.SaveCurrentBackground(no);
		this.canvasTheme.GetComponent<CanvasTheme>().SetCurrent(no);
		this.canvasBackground.GetComponent<CanvasBackground>().SetBackground(no);
	}

	/// <summary>
	/// Returns true only when theme no was still locked before this call. In that case the whole
	/// unlock array from CanvasTheme is saved. A repeated call returns false and writes nothing.
	/// </summary>
	public bool UnlockBackground(int no)
	{
		bool[] unlock = this.canvasTheme.GetComponent<CanvasTheme>().GetUnlock();
		if (unlock[no])
		{
			return false;
		}
		this.canvasTheme.GetComponent<CanvasTheme>().SetUnlock(no);
		this.SaveBackgroundUnlock(this.canvasTheme.GetComponent<CanvasTheme>().GetUnlock());
		return true;
	}

	/// <summary>
	/// Each entry of CanvasBackground.GetLevel is the unlock level a background needs, stored as an
	/// integer string.
	/// </summary>
	public void AutoUnlockBackground()
	{
		string[] level = this.canvasBackground.GetComponent<CanvasBackground>().GetLevel();
		for (int i = 0; i < level.Length; i++)
		{
			int requiredLevel = Convert.ToInt32(level[i]);
			// The && order matters: UnlockBackground runs only once the level is reached, and the
			// NEW marker is set only when it actually unlocked something. For example, required
			// {"0","5","20"} at unlockLevel 7 marks only index 1 as NEW; index 0 never gets a NEW
			// marker.
			if (this.unlockLevel >= requiredLevel && this.UnlockBackground(i) && i > 0)
			{
				this.canvasTheme.GetComponent<CanvasTheme>().SetNew(i);
				this.newTheme[i] = true;
				this.SaveNewTheme(this.newTheme);
			}
		}
	}

	public void ClearNewTheme(int i)
	{
		this.newTheme[i] = false;
		this.SaveNewTheme(this.newTheme);
	}

	public void ShowInterstitial()
	{
		GameAds.Instance.MainAds_ShowInterstitial();
	}

	public void ShowRewardVideo()
	{
		GameAds.Instance.Show_RewardedVideo(1);
	}

	public bool IsRewardLoaded()
	{
		// CanvasBack uses this to decide whether closing the shop opens the free coins offer.
		return GameAds.Instance.GetReloadedRewarded();
	}

	public void MoveBottomButton(float f)
	{
		// isMoveBottom makes this a one-time shift. Repeated OpenBanner calls do not stack
		// offsets, and ResetBottomButton undoes a shift only if one was applied.
		if (!this.isMoveBottom)
		{
			this.controlGame.GetComponent<ControlGame>().MoveBottomButton(f);
			this.canvasBonusWord.GetComponent<CanvasBonusWord>().MoveBottomButton(f);
			this.canvasGameText.GetComponent<CanvasGameText>().MoveBottomButton(f);
			this.canvasImagesBottom.GetComponent<CanvasImagesBottom>().MoveBottomButton(f);
			this.canvasLevel.GetComponent<CanvasLevel>().MoveBottomButton(f);
			this.canvasTheme.GetComponent<CanvasTheme>().MoveBottomButton(f);
			this.canvasGameTips.GetComponent<CanvasGameTips>().MoveBottomButton(f);
			this.isMoveBottom = true;
		}
	}

	public void ResetBottomButton(float f)
	{
		if (this.isMoveBottom)
		{
			this.canvasBonusWord.GetComponent<CanvasBonusWord>().ResetBottomButton(f);
			this.canvasGameText.GetComponent<CanvasGameText>().ResetBottomButton(f);
			this.canvasImagesBottom.GetComponent<CanvasImagesBottom>().ResetBottomButton(f);
			this.controlGame.GetComponent<ControlGame>().ResetBottomButton(f);
			this.canvasLevel.GetComponent<CanvasLevel>().ResetBottomButton(f);
			this.canvasTheme.GetComponent<CanvasTheme>().ResetBottomButton(f);
			this.canvasGameTips.GetComponent<CanvasGameTips>().ResetBottomButton(f);
			this.isMoveBottom = false;
		}
	}

	public void RestartGame()
	{
		// Restarts the current level's words straight away, without the tips screen and the
		// delayed display chain.
		this.controlGame.GetComponent<ControlGame>().GameStart(this.listStrings[this.level]);
	}

	public void PlayParticle()
	{
		this.controlParticle.GetComponent<ControlParticle>().Play();
	}

	public void StopParticle()
	{
		this.controlParticle.GetComponent<ControlParticle>().Stop();
	}

	/// <summary>
	/// Builds numbered meaning lines for a word. For a matching entry whose PartOfSpeechMeanings
	/// holds {noun: [a, b]} and {no PartOfSpeech: [c]}, the result is "1.(noun)a", "2.(noun)b",
	/// "3.c".
	/// </summary>
	public WordMean GetWordMean(string word)
	{
		int number = 1;
		List<JToken> withPartOfSpeech = new List<JToken>();
		List<JToken> withoutPartOfSpeech = new List<JToken>();
		List<string> meanings = new List<string>();
		word = word.ToLower();
		// Several dictionary entries may share one word. Their meanings are appended in entry
		// order, and number keeps counting across them.
		IEnumerable<JToken> source = from j in this.wordMeanings
		where j["Word"].ToString() == word
		select j;
		foreach (JToken entry in source)
		{
			// The split lists are declared outside this loop and emptied for each matching entry.
			withPartOfSpeech.Clear();
			withoutPartOfSpeech.Clear();
			foreach (JToken meaning in entry["PartOfSpeechMeanings"].Children())
			{
				if (meaning["PartOfSpeech"] != null)
				{
					withPartOfSpeech.Add(meaning);
				}
				else
				{
					withoutPartOfSpeech.Add(meaning);
				}
			}
			// Within each group, parts of speech with more meanings come first.
			this.SortPOSMList(withPartOfSpeech);
			this.SortPOSMList(withoutPartOfSpeech);
			foreach (JToken meaning in withPartOfSpeech)
			{
				string partOfSpeech = meaning["PartOfSpeech"].ToString();
				foreach (JToken line in meaning["MeaningList"])
				{
					string text = line.ToString();
					// Changes <strong> to <b>, the bold tag that Unity rich text understands.
					text = text.Replace("<strong>", "<b>");
					text = text.Replace("</strong>", "</b>");
					// An empty PartOfSpeech string drops the parentheses, giving "1.text" instead
					// of "1.(noun)text".
					if (partOfSpeech == string.Empty)
					{
						meanings.Add(number + "." + partOfSpeech + text);
					}
					else
					{
						meanings.Add(number + ".(" + partOfSpeech + ")" + text);
					}
					number++;
				}
			}
			foreach (JToken meaning in withoutPartOfSpeech)
			{
				// partOfSpeech is always empty in this loop, so these lines always take the plain
				// "n.text" form.
				string partOfSpeech = string.Empty;
				foreach (JToken line in meaning["MeaningList"])
				{
					string text = line.ToString();
					text = text.Replace("<strong>", "<b>");
					text = text.Replace("</strong>", "</b>");
					if (partOfSpeech == string.Empty)
					{
						meanings.Add(number + "." + partOfSpeech + text);
					}
					else
					{
						meanings.Add(number + ".(" + partOfSpeech + ")" + text);
					}
					number++;
				}
			}
		}
		// The returned word is the lowercased form, not the caller's spelling.
		return new WordMean(word, meanings);
	}

	/// <summary>
	/// Sorts in place by MeaningList count, largest first. Each outer pass leaves the smallest of
	/// items 0..i at index i. For example, counts [1,3,2] become [2,3,1] when i = 2, then [3,2,1]
	/// when i = 1. Lists of zero or one item are left as they are.
	/// </summary>
	public void SortPOSMList(List<JToken> list)
	{
		if (list.Count > 1)
		{
			for (int i = list.Count - 1; i >= 0; i--)
			{
				for (int j = 0; j < i; j++)
				{
					if (list[j]["MeaningList"].Count() < list[i]["MeaningList"].Count())
					{
						JToken value = list[i];
						list[i] = list[j];
						list[j] = value;
					}
				}
			}
		}
	}

	public void PlaySoundClick()
	{
		this.controlSound.GetComponent<ControlSound>().PlayClick();
	}

	public void ButtonTest1()
	{
		// Goes through Bonus, so the 100 test gold is saved like real gold.
		this.Bonus(100);
	}

	public void ButtonTest2()
	{
		// Skips the current level by stopping the game, raising the level and moving to the next
		// one.
		this.controlGame.GetComponent<ControlGame>().GameStop();
		this.controlGame.GetComponent<ControlGame>().GameLevelUp();
		this.controlGame.GetComponent<ControlGame>().GameNext();
		this.canvasGame.GetComponent<CanvasGame>().Disapper();
	}

	public void ButtonTest3()
	{
		// testFlag debounces this button: further presses are ignored until ResetTestFlag runs two
		// seconds later.
		if (!this.testFlag)
		{
			this.controlSound.GetComponent<ControlSound>().PlayHint();
			this.controlGame.GetComponent<ControlGame>().Test();
			this.testFlag = true;
			this.Invoke("ResetTestFlag", 2f);
		}
	}

	public void ButtonTest5(string value)
	{
		// Takes a 1-based level number and stores it 0-based, so "25" unlocks and selects level
		// index 24. Values outside 1 to 2200 are ignored, and non-numeric text makes
		// Convert.ToInt32 throw FormatException.
		if (!string.IsNullOrEmpty(value))
		{
			int levelNumber = Convert.ToInt32(value);
			if (levelNumber >= 1 && levelNumber <= 2200)
			{
				levelNumber--;
				this.SetUnlock(levelNumber);
				this.SetLevel(levelNumber);
				this.DisplayCanvasMain();
			}
		}
	}

	public void ResetTestFlag()
	{
		this.testFlag = false;
	}

	public void WordTest()
	{
	}

	/// <summary>
	/// Set in Awake; if more than one ControlMain runs Awake, the last one to run holds it.
	/// </summary>
	public static ControlMain Instance;

	public GameObject inputFieldTest;

	public GameObject mainCamera;

	public GameObject controlAds;

	public GameObject controlSound;

	public GameObject canvasBackground;

	public GameObject canvasButtonBack;

	public GameObject canvasButtonDDD;

	public GameObject canvasButtonShop;

	public GameObject canvasMain;

	public GameObject canvasGameTips;

	public GameObject canvasGame;

	public GameObject canvasQuad;

	public GameObject canvasImagesBottom;

	public GameObject canvasGameText;

	public GameObject canvasGameTextButton;

	public GameObject canvasBlack;

	public GameObject canvasSettings;

	public GameObject canvasLevel;

	public GameObject canvasShop;

	public GameObject canvasFreeCoins;

	public GameObject canvasTheme;

	public GameObject canvasBuyTheme;

	public GameObject canvasBonusWord;

	/// <summary>
	/// The screen CanvasBack returns to: canvasMain, canvasGame or canvasTheme. It is reset to
	/// canvasMain after a return to the game or theme screen.
	/// </summary>
	private GameObject canvasPrevious;

	public GameObject canvasWord;

	public GameObject canvasAnimation1;

	public GameObject canvasAnimation2;

	public GameObject canvasTest;

	/// <summary>
	/// The panel currently open over the screens. CanvasBack closes it according to which canvas it
	/// is, and it is null when no panel is open.
	/// </summary>
	private GameObject messageBox;

	public GameObject controlGame;

	public GameObject controlParticle;

	/// <summary>
	/// The ControlGame component of controlGame, cached in Awake for IsOperate.
	/// </summary>
	private ControlGame game;

	private float scale;

	private float cameraSize;

	private bool isCanvasMain;

	/// <summary>
	/// Set true only by DisplayCanvasMain; while it is true, Escape quits the application.
	/// </summary>
	private bool isCanvasMainNow;

	private bool isCanvasGame;

	private bool isCanvasTheme;

	/// <summary>
	/// True while the buy-theme prompt is open. It decides what CanvasBack and Escape return to on
	/// the theme screen.
	/// </summary>
	private bool isShowCanvasBuyTheme;

	private bool isCanvasFreeCoins;

	private bool isCanvasShop;

	/// <summary>
	/// Set from outside through SetIsShowNext; it lets Escape press the Next button.
	/// </summary>
	private bool isShowNext;

	private bool isShowBonusWord;

	/// <summary>
	/// Index of the level being played or selected, into tips and listStrings.
	/// </summary>
	private int level;

	/// <summary>
	/// Highest level reached. It is only ever raised, through SetUnlock, and it drives the
	/// automatic background unlocks.
	/// </summary>
	private int unlockLevel;

	private int gold;

	private int resetCount;

	private int hintCount;

	private int magnifierCount;

	/// <summary>
	/// Tip text per level, filled by LoadWords in the same order as listStrings.
	/// </summary>
	private List<string> tips;

	/// <summary>
	/// Deduplicated word list per level, passed to ControlGame.GameStart.
	/// </summary>
	private List<List<Word>> listStrings;

	/// <summary>
	/// Parsed meaning dictionary from LoadBonus, searched by CompareListBonusWord and GetWordMean.
	/// </summary>
	private JArray wordMeanings;

	private bool isMoveBottom;

	private readonly int fps = 60;

	/// <summary>
	/// Passed to CanvasGameText.ClearCompleteText when returning to the menu.
	/// </summary>
	private readonly float disableTime = 0.2f;

	/// <summary>
	/// Number of chapters given to both the level list and ControlGame in Start.
	/// </summary>
	private readonly int chapter = 215;

	/// <summary>
	/// Sets the size of the NEW flag array and the theme count given to CanvasTheme.SetThemes.
	/// </summary>
	private readonly int themeCount = 9;

	private bool isAllComplete;

	/// <summary>
	/// One flag per theme, saved to game_new_theme.txt whenever a theme is marked NEW or cleared.
	/// </summary>
	private bool[] newTheme;

	private bool testFlag;

	private bool isBuyAds;
}
