/*
 * Drives the in-level word board and the level-complete screen of a word game. SetCompleteText
 * lays the level's words out as rows of letter tiles, giving each word an overlay button and a
 * removal marker. It also fills noToIndex, so callers can keep using their own word numbers after
 * the rows are reordered, while SetWord and the hint methods fill the tiles. ShowNext starts a
 * chain of timed Invoke callbacks: the level-complete text, an optional chapter progress bar and
 * gift, and then the Next button. PressButtonNext cancels that chain before asking ControlGame for
 * the next level. TextMoveDown and TextMoveUp, guarded by isDown, shift the tips text and word
 * buttons by moveOffset between the two screens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class CanvasGameText : MonoBehaviour {
    public GameObject preGold;
    public GameObject imageShop;
    public GameObject canvasAnimation1;
    public GameObject controlSound;
    public GameObject canvasBackground;
    public GameObject canvasGameTextButton;
    public GameObject controlMain;
    public GameObject controlGame;
    public GameObject buttonNext;
    public GameObject buttonCollect;
    public GameObject textLevel;
    public GameObject textGameTipsText;
    public GameObject textNext;
    public GameObject textCollect;
    public GameObject textLevelComplete;
    public GameObject textProgress;
    public GameObject imageProgress1;
    public GameObject imageProgress2;
    public GameObject imageGoldBig;
    public GameObject imageSelect;
    public GameObject imageUnbelievable;
    public GameObject textSelect;

    public GameObject preComplete;
    public GameObject preButtonComplete;
    public GameObject preCanRemove;
    public GameObject gameObjectGift;

    public GameObject Images;
    public GameObject[] imageAnimations;

    /// <summary>
    /// Words in display order after SetCompleteText regroups and sorts them into rows; index i here
    /// matches images[i], buttons[i] and canRemoves[i].
    /// </summary>
    List<string> completes;

    /// <summary>
    /// One flag per entry of completes, each reset to false whenever SetCompleteText builds a
    /// board.
    /// </summary>
    List<bool> isCompletes;

    /// <summary>
    /// Unscaled side of one letter tile in UI units; tile pitch, word gaps and row steps are
    /// multiples of completeSize.x times the per-board tileScale.
    /// </summary>
    private Vector2 completeSize = new Vector2(90, 90);
    /// <summary>
    /// Letter tiles per word, indexed by display position, not by the caller's word number;
    /// TextMoveDown and ClearCompleteTextNow empty the inner lists but keep the array.
    /// </summary>
    List<ImageComplete>[] images;
    List<GameObject> buttons;
    List<GameObject> canRemoves;
    /// <summary>
    /// Maps the caller's word number (position in the list given to SetCompleteText) to its display
    /// index; GetImages, ShowButton, ShowCanRemove and HideCanRemove all go through it via
    /// GetIndex.
    /// </summary>
    int[] noToIndex;
    /// <summary>
    /// Set by SetChapters; ShowNext compares level + 1 against chapter * 10 to choose the RETURN
    /// path.
    /// </summary>
    int chapter;


    /// <summary>
    /// Level passed to ShowNext, shown to the player as levelNow + 1; Progress and
    /// UpLevelButtonNext read it later from their delayed callbacks.
    /// </summary>
    int levelNow;

    /// <summary>
    /// True while the tips text and word buttons sit moveOffset lower for the level-complete
    /// screen; it keeps TextMoveDown and TextMoveUp from applying their shift twice.
    /// </summary>
    bool isDown;
    /// <summary>
    /// Next slot in imageAnimations for PlayNow to start; reset to 0 by PlayImageAnimations.
    /// </summary>
    int animationCount;

    /// <summary>
    /// When set through SetLevelUp, ShowNext and ShowTextLevelComplete include the chapter progress
    /// bar step; otherwise the Next button follows the level-complete text directly.
    /// </summary>
    bool isLevelUp;

    bool isReturn;

    readonly float moveOffset = 100;

    public ParticleSystem confenti1;
    public ParticleSystem confenti2;

    /// <summary>
    /// Wires the two end-of-level buttons. Collect disables itself first so further taps during its
    /// fade do not start the bonus again, then plays the coin reward, fades out and brings in the
    /// Next button.
    /// </summary>
    void Awake() {
        Button button = buttonNext.GetComponent<Button>();
        button.onClick.AddListener(delegate () {
            PressButtonNext();
            controlMain.GetComponent<ControlMain>().PlaySoundClick();
        }
        );
        button = buttonCollect.GetComponent<Button>();
        button.onClick.AddListener(delegate () {
            buttonCollect.GetComponent<Button>().interactable = false;
            PlayAnimationBonusWords();
            buttonCollect.GetComponent<UIAlpha>().Disapper();
            buttonCollect.GetComponent<UIScale>().Disapper();
            textCollect.GetComponent<TextAlpha>().Disapper();
            ShowButtonNext();
        }
        );
    }

    void Start() {
        HideNext();
    }

    /// <summary>
    /// Leaves the level-complete screen. Any callback still queued by the ShowNext chain is
    /// cancelled first so it cannot re-show progress, gift or buttons over the next level; then the
    /// Next button is locked, the screen hidden, and ControlGame.GameNext runs 0.1 s later through
    /// EnterNext.
    /// </summary>
    public void PressButtonNext() {
        CancelInvoke("ShowTextLevelComplete");
        CancelInvoke("ShowProgress");
        CancelInvoke("ShowButtonNext");
        CancelInvoke("Progress");
        CancelInvoke("ShowButtonNext");
        CancelInvoke("PlayAnimationImage");
        CancelInvoke("UpLevelButtonNext");
        CancelInvoke("PlayGiftAnimation");
        CancelInvoke("ShowButtonCollect");
        buttonNext.GetComponent<Button>().interactable = false;
        controlGame.GetComponent<ControlGame>().GameStop();
        HideNext();
        controlMain.GetComponent<ControlMain>().StopParticle();
        Invoke("EnterNext", 0.1f);
        controlGame.GetComponent<ControlGame>().ActiveWatchVideoButton();
    }
    public void SetLevelUp(bool flag) {
        isLevelUp = flag;
    }
    public void SetChapters(int i) {
        chapter = i;
    }
    /// <summary>
    /// Entry point of the level-complete screen for a zero-based level; after the immediate label
    /// setup everything is timed: the complete text at 0.5 s, then either the progress step
    /// (another 0.5 s) or the Next button.
    /// </summary>
    public void ShowNext(int level) {
        levelNow = level;
        // SetWord must run before TextMoveDown below, because TextMoveDown destroys the tiles and
        // empties images, after which SetWord would have nothing to fill.
        SetWord();
        // Both branches show the same label. isReturn makes UpLevelButtonNext show RETURN once
        // the chapter's last level (chapter*10) is reached.
        if (level + 1 < chapter * 10) {
            textNext.GetComponent<Text>().text = "LEVEL " + (level + 1);
            isReturn = false;
        }
        else {
            textNext.GetComponent<Text>().text = "LEVEL " + (level + 1);
            isReturn = true;
        }
        textLevelComplete.GetComponent<Text>().text = "LEVEL " + (level + 1) + " COMPLETE";
        // The bar is set to the old value here and Progress animates it to level + 1 later.
        // Example: level 12 gives (12 + 1) % 10 = 3, shown as 3/10; level 9 gives 0, which is
        // special-cased as 10/10.
        if (isLevelUp) {
            imageProgress2.GetComponent<ImageProgress>().SetAmount(level);
            if ((level + 1) % 10 == 0) {
                textProgress.GetComponent<Text>().text = "10/10";
            }
            else {
                textProgress.GetComponent<Text>().text = (level + 1) % 10 + "/10";
            }
        }
        Invoke("ShowTextLevelComplete", 0.5f);
        TextMoveDown();
        gameObjectGift.GetComponent<GameObjectGift>().PlayInit();
    }
    public void HideTextLevel() {
        textLevel.GetComponent<TextAlpha>().Disapper();
    }
    /// <summary>
    /// Switches the board into the level-complete layout: destroys every letter tile, lowers the
    /// tips text and word buttons by moveOffset, and starts the image animations. It runs only once
    /// until TextMoveUp clears isDown.
    /// </summary>
    public void TextMoveDown() {
        if (!isDown) {
            if (images != null) {
                for (int i = 0; i < images.Length; i++) {
                    if (images[i] != null) {
                        foreach (ImageComplete image in images[i]) {
                            image.DestroyCompelete();
                        }
                        images[i].Clear();
                    }
                }
            }
            textGameTipsText.GetComponent<UIPosition>().MoveDown(moveOffset);
            if (buttons != null) {
                foreach (GameObject button in buttons) {
                    button.GetComponent<UIPosition>().MoveDown(moveOffset);
                }
            }
            isDown = true;

            Images.GetComponent<CanvasAlpha>().Display();

            foreach (GameObject animation in imageAnimations) {
                animation.GetComponent<ImageAnimation>().ResetStatus();
                animation.GetComponent<ImageAnimation>().Display();
            }
            PlayImageAnimations();
        }
    }
    /// <summary>
    /// Only moves positions back; tiles destroyed by TextMoveDown are not recreated here.
    /// </summary>
    public void TextMoveUp() {
        if (isDown) {
            textGameTipsText.GetComponent<UIPosition>().MoveUp(moveOffset);
            if (buttons != null) {
                foreach (GameObject button in buttons) {
                    button.GetComponent<UIPosition>().MoveUp(moveOffset);
                }
            }
            isDown = false;
        }
    }
    /// <summary>
    /// Second step of the ShowNext chain; the branch decides whether the progress bar step comes
    /// before ShowButtonNext.
    /// </summary>
    public void ShowTextLevelComplete() {
        textLevelComplete.GetComponent<UIScale>().Display();
        textLevelComplete.GetComponent<TextAlpha>().Display();
        if (isLevelUp) {
            Invoke("ShowProgress", 0.5f);
        }
        else {
            Invoke("ShowButtonNext", 0.5f);
        }
        confenti1.Play();
        confenti2.Play();
    }
    /// <summary>
    /// Fades in the progress bar and counter, then after 0.5 s both animates the bar through
    /// Progress and queues ShowButtonNext.
    /// </summary>
    public void ShowProgress() {
        imageProgress1.GetComponent<UIAlpha>().Display();
        imageProgress2.GetComponent<UIAlpha>().Display();
        imageProgress2.GetComponent<UIScale>().Display();
        textProgress.GetComponent<UIScale>().Display();
        textProgress.GetComponent<TextAlpha>().Display();
        Invoke("Progress", 0.5f);
        Invoke("ShowButtonNext", 0.5f);
    }
    /// <summary>
    /// Shows the Next button but keeps it non-interactable; PlayAnimationImage follows at 0.5 s and
    /// UpLevelButtonNext at 1 s. The Collect handler also calls this after a chapter gift.
    /// </summary>
    public void ShowButtonNext() {
        buttonNext.GetComponent<UIAlpha>().DisplayWithoutInteractable();
        buttonNext.GetComponent<ButtonNext>().Display();
        textNext.GetComponent<TextAlpha>().Display();
        buttonNext.GetComponent<Button>().interactable = false;
        Invoke("PlayAnimationImage", 0.5f);
        Invoke("UpLevelButtonNext", 1);
    }
    public void PlayAnimationImage() {
        buttonNext.GetComponent<ButtonNext>().PlayAnimationImage();
    }
    public void ShowButtonCollect() {
        buttonCollect.GetComponent<Button>().interactable = true;
        buttonCollect.GetComponent<UIAlpha>().Display();
        buttonCollect.GetComponent<UIScale>().Display();
        textCollect.GetComponent<TextAlpha>().Display();
    }
    public void HideNext() {
        imageProgress1.GetComponent<UIAlpha>().Disapper();
        imageProgress2.GetComponent<UIAlpha>().Disapper();
        imageProgress2.GetComponent<UIScale>().Disapper();
        buttonNext.GetComponent<UIAlpha>().DisapperWithoutInteractable();
        buttonNext.GetComponent<ButtonNext>().Disapper();
        textNext.GetComponent<TextAlpha>().Disapper();
        textLevelComplete.GetComponent<UIScale>().Disapper();
        textLevelComplete.GetComponent<TextAlpha>().Disapper();
        textProgress.GetComponent<UIScale>().Disapper();
        textProgress.GetComponent<TextAlpha>().Disapper();

        Images.GetComponent<CanvasAlpha>().Disapper();

        foreach (GameObject animation in imageAnimations) {
            animation.GetComponent<ImageAnimation>().Disapper();
        }
        StopImageAnimations();

        // TextMoveUp runs after 1 s and checks isDown, so it does nothing when the board was never
        // moved down, as on the call from Start.
        Invoke("TextMoveUp", 1);
    }
    public void EnterNext() {
        controlGame.GetComponent<ControlGame>().GameNext();
    }
    /// <summary>
    /// Final step: plays the level-up sound and button animation, and advances the label from LEVEL
    /// level+1 to LEVEL level+2, or to RETURN when ShowNext set isReturn. Example: levelNow 4 shows
    /// LEVEL 5 COMPLETE, and the button label moves from LEVEL 5 to LEVEL 6.
    /// </summary>
    public void UpLevelButtonNext() {
        controlSound.GetComponent<ControlSound>().PlayLevelIncrement();
        buttonNext.GetComponent<ButtonNext>().PlayAnimation();
        if (isReturn) {
            textNext.GetComponent<Text>().text = "RETURN";
        }
        else {
            textNext.GetComponent<Text>().text = "LEVEL " + (levelNow + 2);
        }
    }
    /// <summary>
    /// Animates the bar to levelNow + 1. When that completes a block of ten (levelNow 9, 19 and so
    /// on), the gift plays after 1 s, any still-pending ShowButtonNext is cancelled, Collect
    /// appears after 3 s and 25 gold is granted at once. The Next button then comes from the
    /// Collect handler.
    /// </summary>
    public void Progress() {
        controlSound.GetComponent<ControlSound>().PlayWinProgressBar();
        imageProgress2.GetComponent<ImageProgress>().SetTarget(levelNow + 1);
        if ((levelNow + 1) % 10 == 0) {
            Invoke("PlayGiftAnimation", 1);
            CancelInvoke("ShowButtonNext");
            Invoke("ShowButtonCollect", 3);

            //Bonus 25 gold
            controlMain.GetComponent<ControlMain>().Bonus(25);
        }
    }
    public void PlayGiftAnimation() {
        imageProgress2.GetComponent<UIAlpha>().Disapper();
        imageProgress1.GetComponent<UIAlpha>().Disapper();
        textProgress.GetComponent<TextAlpha>().Disapper();
        gameObjectGift.GetComponent<GameObjectGift>().Play();
    }
    /// <summary>
    /// Non-empty text shows the selection bubble and cancels a pending delayed hide from
    /// HideSelectText, so the new text is not faded out early; an empty string hides it
    /// immediately.
    /// </summary>
    public void SetSelectText(string s) {
        if (s.Length > 0) {
            textSelect.GetComponent<Text>().text = s;
            textSelect.GetComponent<TextAlpha>().Display();
            imageSelect.GetComponent<UIAlpha>().Display();
            CancelInvoke("HideSelectTextNow");
        }
        else {
            HideSelectTextNow();
        }
    }
    /// <summary>
    /// no is the caller's word number; it is translated through noToIndex to the display index
    /// before indexing.
    /// </summary>
    public List<ImageComplete> GetImages(int no) {
        no = GetIndex(no);
        return images[no];
    }
    public int GetIndex(int no) {
        return noToIndex[no];
    }
    /// <summary>
    /// Orders two rows by their word lengths, position by position, then by word count; the letters
    /// themselves are ignored. Example: [3] against [4, 3] compares 3 &lt; 4 and returns -1; [4, 3]
    /// against [4, 3, 2] ties on both pairs and returns -1 because it is shorter.
    /// </summary>
    public int CompareList(List<string> ls1, List<string> ls2) {
        int length = ls1.Count < ls2.Count ? ls1.Count : ls2.Count;
        for (int i = 0; i < length; i++) {
            if (ls1[i].Length < ls2[i].Length) {
                return -1;
            }
            else if (ls1[i].Length > ls2[i].Length) {
                return 1;
            }
        }
        if (ls1.Count < ls2.Count) {
            return -1;
        }
        else if (ls1.Count > ls2.Count) {
            return 1;
        }
        return 0;
    }
    /// <summary>
    /// Builds the board for a new word list. It picks a tile size from the letter total, packs the
    /// words into rows and sorts the rows. Then it creates a button, a removal marker and one tile
    /// per letter for each word, centring every row between x = -520 and 520. The field lists are
    /// replaced, not emptied, so objects from an earlier board stay in the scene unless
    /// ClearCompleteTextNow ran first.
    /// </summary>
    public void SetCompleteText(List<string> list) {
        int no = canvasBackground.GetComponent<CanvasBackground>().GetCurrentNo();
        string[] names = canvasBackground.GetComponent<CanvasBackground>().GetBackgroundName();
        // The LAKE background switches every tile to the white style, and any other background to
        // black.
        bool isLake = names[no]=="LAKE";

        // These locals shadow the fields and hold only the RectTransforms of the row being built,
        // so a row can be shifted sideways once its width is known.
        List<RectTransform> images = new List<RectTransform>();
        List<RectTransform> buttons = new List<RectTransform>();
        List<RectTransform> canRemoves = new List<RectTransform>();
        Vector3 startPosition = new Vector3(-520, -300, 0);

        textGameTipsText.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -200, 0);

        int row = 0;
        int count = 0;
        float size = 0;
        foreach (string s in list) {
            count += s.Length;
        }
        // Tile size shrinks as the letter total grows, using integer division throughout. Example:
        // 10 letters below level 20 give (10 - 1) / 5 + 8 = 9 and size 900 / 9 = 100, so tileScale
        // = 100 / 90 ≈ 1.11. From level 20 the same words give 1 + 13 = 14 and 1350 / 14 = 96. An
        // empty list gives (0 - 1) / 5 = 0, so 8 and size 112.
        if (controlMain.GetComponent<ControlMain>().GetLevel() < 20) {
            count = (count - 1) / 5 + 8;
            size = 900 / count;
        }
        else {
            count = (count - 1) / 5 + 13;
            size = 1350 / count;
        }
        float tileScale = (size/completeSize.x);
        // The first tile row sits 100 below the tips text, corrected by half the size difference;
        // with size 100 the y is -200 - 100 + (90 - 100) / 2 = -305.
        startPosition = new Vector3(-520, textGameTipsText.GetComponent<RectTransform>().anchoredPosition3D.y - 100 + (completeSize.x - size) / 2);
        completes = list;

        completes = new List<string>();
        List<string> original = new List<string>();
        List<string> picked = new List<string>();
        List<List<string>> rows = new List<List<string>>();
        foreach (string s in list) {
            original.Add(s);
        }
        // Greedy row packing: each row starts with the first remaining word, then scans the rest
        // from the end and takes every word that still fits under 1040, counting a 0.3-size gap.
        // Example with size 100 and [BIRD, CAT, DOG]: BIRD uses 400 and DOG adds 30 + 300 = 730.
        // CAT would reach 1060 and waits, so the rows are [BIRD, DOG] and [CAT].
        while (original.Count > 0) {
            // A lone remaining word takes a row of its own without the fit check.
            if (original.Count == 1) {
                List<string> tempList = new List<string>();
                tempList.Add(original[0]);
                original.Clear();
                rows.Add(tempList);
            }
            else {
                List<string> tempList = new List<string>();
                float length = 0;
                String str = original[0];
                original.Remove(str);
                tempList.Add(str);
                length += str.Length * size;
                for (int j = original.Count-1; j>=0; j--) {
                    string s = original[j];
                    if (length + size * 0.3f + s.Length * size < 1040) {
                        length = length + size * 0.3f + s.Length * size;
                        original.Remove(s);
                        picked.Add(s);
                    }
                }
                
                // picked was filled while scanning backwards, so reading it backwards restores the
                // words' original relative order within the row.
                for (int j = picked.Count-1; j>=0; j--) {
                    string s =picked[j];
                    tempList.Add(s);
                }
                picked.Clear();
                rows.Add(tempList);
            }
        }
        // For each i from the end, the swaps bring the largest of rows[0..i] under CompareList
        // into slot i. This leaves the rows in ascending order, with shorter words first. Example:
        // [[BIRD, DOG], [CAT]] becomes [[CAT], [BIRD, DOG]], so completes is CAT, BIRD, DOG.
        for (int i = rows.Count - 1; i >= 0; i--) {
            for (int j = 0; j < i; j++) {
                if (CompareList(rows[i], rows[j]) == -1) {
                    List<string> swap = rows[i];
                    rows[i] = rows[j];
                    rows[j] = swap;
                }
            }
        }
        foreach (List<string> rowWords in rows) {
            foreach (string s in rowWords) {
                completes.Add(s);
            }
        }

        // For each caller word the loop keeps the last display position holding an equal string,
        // so duplicate words all map to the same index. Example: [BIRD, CAT, DOG] gives noToIndex
        // [1, 0, 2].
        noToIndex = new int[list.Count];
        for (int wordNo = 0; wordNo < list.Count; wordNo++) {
            for (int index = 0; index < completes.Count; index++) {
                if (list[wordNo] == completes[index]) {
                    noToIndex[wordNo] = index;
                }
            }
        }
        isCompletes = new List<bool>();
        foreach (string s in completes) {
            isCompletes.Add(false);
        }
        //Create GameObjects for every complete word.
        this.images = new List<ImageComplete>[completes.Count];
        for (int i = 0; i < this.images.Length; i++) {
            this.images[i] = new List<ImageComplete>();
        }
        this.buttons = new List<GameObject>();
        this.canRemoves = new List<GameObject>();

        float rowShift = 0;
        // The selection bubble starts 1.3 scaled tiles below the first row and moves down 1.2
        // tiles with each new row. Its scale is at least 0.71; when clamped, it is moved down by a
        // further half of the difference between the clamped and actual scaled heights.
        imageSelect.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, startPosition.y, 0);
        if (tileScale > 0.71) {
            imageSelect.GetComponent<RectTransform>().localScale = new Vector3(tileScale, tileScale, tileScale);
            imageSelect.GetComponent<RectTransform>().anchoredPosition3D -= new Vector3(0, completeSize.x * tileScale * 1.3f, 0);
        }
        else {
            imageSelect.GetComponent<RectTransform>().localScale = new Vector3(0.71f, 0.71f, 0.71f);
            imageSelect.GetComponent<RectTransform>().anchoredPosition3D -= new Vector3(0, completeSize.x*tileScale * 1.3f , 0);
            imageSelect.GetComponent<RectTransform>().anchoredPosition3D -= new Vector3(0, (completeSize.x * 0.71f * 1.3f- completeSize.x * tileScale * 1.3f)/2, 0);
        }
        // row counts laid-out rows starting at 1; the final check lifts the board when it exceeds
        // 3.
        row++;
        // imageUnbelievable is placed 45 * tileScale + 71 below imageSelect each time the bubble
        // moves.
        imageUnbelievable.GetComponent<RectTransform>().anchoredPosition3D = imageSelect.GetComponent<RectTransform>().anchoredPosition3D - new Vector3(0, (45 * tileScale)+6+65 , 0);
        for (int i = 0; i < completes.Count; i++) {
            GameObject canRemove = Instantiate(preCanRemove);
            GameObject button = Instantiate(preButtonComplete);
            canRemove.transform.SetParent(canvasGameTextButton.transform);
            button.transform.SetParent(canvasGameTextButton.transform);
            // Wraps before placing a word that would run past x = 520. The two subtractions undo
            // the last gap and step back one tile, so startPosition.x becomes the centre of the
            // row's last tile, and shifting by (520 - x) / 2 centres the finished row. Example: a
            // last tile at 320 gives a shift of 100, putting the row between -420 and 420.
            if ((startPosition + new Vector3(completeSize.x * tileScale * completes[i].Length,0,0)).x > 520) {
                startPosition -= new Vector3(completeSize.x * tileScale * 0.3f, 0, 0);
                startPosition -= new Vector3(completeSize.x * tileScale, 0, 0);
                rowShift = (520 - startPosition.x) / 2;
                foreach (RectTransform rt in images) {
                    rt.anchoredPosition3D = rt.anchoredPosition3D + new Vector3(rowShift, 0, 0);
                }
                images.Clear();
                foreach (RectTransform rt in buttons) {
                    rt.anchoredPosition3D = rt.anchoredPosition3D + new Vector3(rowShift, 0, 0);
                }
                buttons.Clear();
                foreach (RectTransform rt in canRemoves) {
                    rt.anchoredPosition3D = rt.anchoredPosition3D + new Vector3(rowShift, 0, 0);
                }
                canRemoves.Clear();
                startPosition -= new Vector3(0, completeSize.x * tileScale*1.2f, 0);
                startPosition.x = -520;
                row++;
                imageSelect.GetComponent<RectTransform>().anchoredPosition3D -= new Vector3(0, completeSize.x * tileScale*1.2f, 0);
                imageUnbelievable.GetComponent<RectTransform>().anchoredPosition3D = imageSelect.GetComponent<RectTransform>().anchoredPosition3D - new Vector3(0, (45 * tileScale) + 6 + 65, 0);
            }
            {
                Vector2 buttonSize = button.GetComponent<RectTransform>().sizeDelta;
                // Width uses the unscaled tile size plus 12 and localScale applies tileScale, so
                // the button spans the word's tiles at any size.
                button.GetComponent<RectTransform>().sizeDelta = new Vector2(completeSize.x * completes[i].Length + 12, buttonSize.y);
                canRemove.GetComponent<RectTransform>().sizeDelta = new Vector2(completeSize.x * completes[i].Length + 12, buttonSize.y);
                // Centres the button on the word: a 3-letter word is offset by tile * (1.5 - 0.5),
                // onto its middle tile, while a 4-letter word lands halfway between its second and
                // third tiles.
                button.GetComponent<RectTransform>().anchoredPosition3D = startPosition + new Vector3(completeSize.x * tileScale * (completes[i].Length / 2.0f - 0.5f), 0, 0);
                canRemove.GetComponent<RectTransform>().anchoredPosition3D = startPosition + new Vector3(completeSize.x * tileScale * (completes[i].Length / 2.0f - 0.5f), 0, 0);
                button.GetComponent<RectTransform>().localScale = new Vector3(tileScale, tileScale, 1);
                canRemove.GetComponent<RectTransform>().localScale = new Vector3(tileScale, tileScale, 1);
                button.GetComponent<ButtonComplete>().SetText(completes[i]);
                canRemove.GetComponent<ImageCanRemove>().Hide();
                button.SetActive(true);
                canRemove.SetActive(true);

                // The fields receive GameObjects in display order for later ShowButton and
                // ShowCanRemove calls; the locals receive RectTransforms for the row shift only.
                this.buttons.Add(button);
                this.canRemoves.Add(canRemove);

                buttons.Add(button.GetComponent<RectTransform>());
                canRemoves.Add(canRemove.GetComponent<RectTransform>());
                for (int j = 0; j < completes[i].Length; j++) {
                    GameObject newObject = Instantiate(preComplete);
                    if (isLake) {
                        newObject.GetComponent<ImageComplete>().SetWhite();
                    }
                    else {
                        newObject.GetComponent<ImageComplete>().SetBlack();
                    }
                    // Tiles are parented to this object rather than canvasGameTextButton and
                    // anchored at its top centre.
                    newObject.GetComponent<RectTransform>().SetParent(this.gameObject.transform);
                    newObject.GetComponent<RectTransform>().localScale = new Vector3(tileScale,tileScale, 1);
                    newObject.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1);
                    newObject.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1);
                    newObject.GetComponent<RectTransform>().anchoredPosition3D = startPosition;
                    this.images[i].Add(newObject.GetComponent<ImageComplete>());

                    images.Add(newObject.GetComponent<RectTransform>());
                    startPosition += new Vector3(completeSize.x * tileScale, 0, 0);
                }
                // Leaves a 0.3-tile gap between words.
                startPosition += new Vector3(completeSize.x * tileScale * 0.3f, 0, 0);
                
                // Wraps after a word that already ran past 520. The new row is counted and the
                // bubble lowered only if more words follow, so a board that ends exactly on a wrap
                // gains no empty row.
                if (startPosition.x > 520) {
                    startPosition -= new Vector3(completeSize.x * tileScale * 0.3f, 0, 0);
                    startPosition -= new Vector3(completeSize.x * tileScale, 0, 0);
                    rowShift = (520 - startPosition.x) / 2;
                    foreach (RectTransform rt in images) {
                        rt.anchoredPosition3D = rt.anchoredPosition3D + new Vector3(rowShift, 0, 0);
                    }
                    images.Clear();
                    foreach (RectTransform rt in buttons) {
                        rt.anchoredPosition3D = rt.anchoredPosition3D + new Vector3(rowShift, 0, 0);
                    }
                    buttons.Clear();
                    foreach (RectTransform rt in canRemoves) {
                        rt.anchoredPosition3D = rt.anchoredPosition3D + new Vector3(rowShift, 0, 0);
                    }
                    canRemoves.Clear();
                    startPosition -= new Vector3(0, completeSize.x * tileScale * 1.2f, 0);
                    startPosition.x = -520;
                    if (i != completes.Count - 1) {
                        row++;
                        imageSelect.GetComponent<RectTransform>().anchoredPosition3D -= new Vector3(0, completeSize.x * tileScale * 1.2f, 0);
                        imageUnbelievable.GetComponent<RectTransform>().anchoredPosition3D = imageSelect.GetComponent<RectTransform>().anchoredPosition3D - new Vector3(0, (45 * tileScale) + 6 + 65, 0);
                    }
                }
            }
        }
        // Centres the last row; if the final word already triggered a wrap, the row lists are
        // empty and nothing moves.
        startPosition -= new Vector3(completeSize.x * tileScale * 0.3f, 0, 0);
        startPosition -= new Vector3(completeSize.x * tileScale, 0, 0);
        rowShift = (520 - startPosition.x) / 2;
        foreach (RectTransform rt in images) {
            rt.anchoredPosition3D = rt.anchoredPosition3D + new Vector3(rowShift, 0, 0);
        }
        images.Clear();
        foreach (RectTransform rt in buttons) {
            rt.anchoredPosition3D = rt.anchoredPosition3D + new Vector3(rowShift, 0, 0);
        }
        buttons.Clear();
        foreach (RectTransform rt in canRemoves) {
            rt.anchoredPosition3D = rt.anchoredPosition3D + new Vector3(rowShift, 0, 0);
        }
        canRemoves.Clear();
        Debug.Log("Row:" + row);
        // Boards of more than three rows are lifted 50 units as a whole: the tips text, buttons,
        // markers, tiles and selection bubble.
        if (row > 3) {
            Vector3 offset = new Vector3(0, 50, 0);
            textGameTipsText.GetComponent<RectTransform>().anchoredPosition3D = textGameTipsText.GetComponent<RectTransform>().anchoredPosition3D + (offset);
            foreach (GameObject button in this.buttons) {
                button.GetComponent<RectTransform>().anchoredPosition3D = button.GetComponent<RectTransform>().anchoredPosition3D + (offset);
            }
            foreach (GameObject canRemove in this.canRemoves) {
                canRemove.GetComponent<RectTransform>().anchoredPosition3D = canRemove.GetComponent<RectTransform>().anchoredPosition3D + (offset);
            }
            foreach (List<ImageComplete> wordImages in this.images) {
                foreach (ImageComplete image in wordImages) {
                    image.gameObject.GetComponent<RectTransform>().anchoredPosition3D = image.gameObject.GetComponent<RectTransform>().anchoredPosition3D + (offset);
                }
            }
            imageSelect.GetComponent<RectTransform>().anchoredPosition3D = imageSelect.GetComponent<RectTransform>().anchoredPosition3D + (offset);
        }
    }
    public void ClearCompleteText(float time) {
        Invoke("ClearCompleteTextNow", time);
    }
    /// <summary>
    /// Destroys everything SetCompleteText created; the null checks let it run before any board
    /// exists. ClearCompleteText queues the same work after a delay.
    /// </summary>
    public void ClearCompleteTextNow() {
        if (images != null) {
            for (int i = 0; i < images.Length; i++) {
                if (images[i] != null) {
                    foreach (ImageComplete image in images[i]) {
                        image.DestroyCompelete();
                    }
                    images[i].Clear();
                }
            }
        }
        if (buttons != null) {
            for (int i = 0; i < buttons.Count; i++) {
                Destroy(buttons[i]);
            }
            buttons.Clear();
        }
        if (canRemoves != null) {
            for (int i = 0; i < canRemoves.Count; i++) {
                Destroy(canRemoves[i]);
            }
            canRemoves.Clear();
        }

    }
    /// <summary>
    /// Writes every letter into its tile, completing the whole board; completes[i][j] is the j-th
    /// character of the i-th displayed word.
    /// </summary>
    public void SetWord() {
        for (int i = 0; i < images.Length; i++) {
            for (int j = 0; j < images[i].Count; j++) {
                images[i][j].SetTextComplete(completes[i][j].ToString());
            }
        }
    }
    /// <summary>
    /// Reveals one letter per call. magnifiterNo is passed by reference: -1 means no word is
    /// targeted yet, so no becomes the target and stays so for later calls. list[magnifiterNo].word
    /// must be one of the laid-out words. The first tile without text is filled, an effect plays at
    /// its position and the game is saved; HintRemove fires when that tile was the word's last.
    /// </summary>
    public void ShowCompleteWordHint(List<Word> list, int no, ref int magnifiterNo) {
        if (magnifiterNo == -1) {
            magnifiterNo = no;
        }
        int index = -1;
        for (int i = 0; i < completes.Count; i++) {
            if (completes[i] == list[magnifiterNo].word) {
                index = i;
            }
        }
        for (int i = 0; i < completes[index].Length; i++) {
            if (!images[index][i].HasText()) {
                images[index][i].SetTextComplete(completes[index][i].ToString());
                controlGame.GetComponent<ControlGame>().PlayItemAnimation(images[index][i].gameObject.transform.position);
                if (i == completes[index].Length - 1) {
                    controlGame.GetComponent<ControlGame>().HintRemove();
                }
                controlGame.GetComponent<ControlGame>().GameSave(false);
                return;
            }
        }
    }
    /// <summary>
    /// Same reveal step, but without the effect and without GameSave.
    /// </summary>
    public void ShowCompleteWordHintWithoutAnimation(List<Word> list, int no, ref int magnifiterNo) {
        if (magnifiterNo == -1) {
            magnifiterNo = no;
        }
        int index = -1;
        for (int i = 0; i < completes.Count; i++) {
            if (completes[i] == list[magnifiterNo].word) {
                index = i;
            }
        }
        for (int i = 0; i < completes[index].Length; i++) {
            if (!images[index][i].HasText()) {
                images[index][i].SetTextComplete(completes[index][i].ToString());
                if (i == completes[index].Length - 1) {
                    controlGame.GetComponent<ControlGame>().HintRemove();
                }
                return;
            }
        }
    }
    /// <summary>
    /// Clears every tile of list[no].word back to empty text; no is used directly here, not a
    /// stored target.
    /// </summary>
    public void HideCompleteWordHint(List<Word> list, int no) {
        int index = -1;
        for (int i = 0; i < completes.Count; i++) {
            if (completes[i] == list[no].word) {
                index = i;
            }
        }
        for (int i = 0; i < completes[index].Length; i++) {
            images[index][i].SetTextComplete(String.Empty);
        }
    }
    public void HideSelectText() {
        Invoke("HideSelectTextNow", 0.5f);
    }
    public void HideSelectTextNow() {
        imageSelect.GetComponent<UIAlpha>().Disapper();
        textSelect.GetComponent<TextAlpha>().Disapper();
    }
    public void PlayAnimationVibration() {
        imageSelect.GetComponent<ImageSelect>().PlayAnimationVibration();
    }
    public void PlayAnimationShake() {
        imageSelect.GetComponent<ImageSelect>().PlayAnimationShake();
    }
    public void SetText(int level, string tips) {
        textLevel.GetComponent<Text>().text = "LEVEL " + (level + 1);
        textGameTipsText.GetComponent<Text>().text = tips;
    }
    public void Display(int level, string tips) {
        gameObject.GetComponent<CanvasAlpha>().Display();
        textLevel.GetComponent<TextAlpha>().Display();
        canvasGameTextButton.GetComponent<CanvasAlpha>().Display();
    }
    public void Display() {
        gameObject.GetComponent<CanvasAlpha>().Display();
        textLevel.GetComponent<TextAlpha>().Display();
        canvasGameTextButton.GetComponent<CanvasAlpha>().Display();
    }
    public void Disapper() {
        gameObject.GetComponent<CanvasAlpha>().Disapper();
        canvasGameTextButton.GetComponent<CanvasAlpha>().Disapper();
    }
    /// <summary>
    /// ShowButton, ShowCanRemove and HideCanRemove take the caller's word number and go through
    /// GetIndex, since buttons and canRemoves are in display order.
    /// </summary>
    public void ShowButton(int no) {
        no = GetIndex(no);
        buttons[no].GetComponent<ButtonComplete>().Show();
    }
    public void ShowCanRemove(int no) {
        no = GetIndex(no);
        canRemoves[no].GetComponent<ImageCanRemove>().Show();
    }
    public void HideCanRemove(int no) {
        no = GetIndex(no);
        canRemoves[no].GetComponent<ImageCanRemove>().Hide();
    }
    public void HideAllCanRemove() {
        foreach (GameObject go in canRemoves) {
            go.GetComponent<ImageCanRemove>().Hide();
        }
    }
    /// <summary>
    /// Starts the entries of imageAnimations one by one: the first after 1 s, then one every 0.1 s,
    /// until PlayNow has started eight of them and cancels itself. imageAnimations needs at least
    /// eight entries.
    /// </summary>
    public void PlayImageAnimations() {
        animationCount = 0;
        InvokeRepeating("PlayNow", 1, 0.1f);
    }
    public void PlayNow() {
        if (animationCount < 8) {
            imageAnimations[animationCount].GetComponent<ImageAnimation>().Play();
            animationCount++;
        }
        else {
            CancelInvoke("PlayNow");
        }
    }
    /// <summary>
    /// After 1 s, stops all image animations and cancels a PlayNow sequence that is still running.
    /// </summary>
    public void StopImageAnimations() {
        Invoke("StopNow", 1);

    }
    public void StopNow() {
        foreach (GameObject animation in imageAnimations) {
            animation.GetComponent<ImageAnimation>().Stop();
        }
        CancelInvoke("PlayNow");
    }
    /// <summary>
    /// The gift bonus animation and coin sound start now, while InstantiateGold spawns the coins
    /// 0.1 s later.
    /// </summary>
    public void PlayAnimationBonusWords() {
        Invoke("InstantiateGold", 0.1f);
        gameObjectGift.GetComponent<GameObjectGift>().PlayBonus();

        //Sound
        controlSound.GetComponent<ControlSound>().PlayCollectCoin();
    }
    /// <summary>
    /// Sends five coins from imageGoldBig towards imageShop. Each iteration queues its own
    /// BonusGold call, so 0.66 s later Bonus(5) runs five times, 25 gold in total.
    /// </summary>
    public void InstantiateGold() {
        for (int i = 5; i > 0; i--) {
            GameObject imageGold = Instantiate(preGold);
            imageGold.GetComponent<RectTransform>().SetParent(canvasAnimation1.transform);
            imageGold.GetComponent<RectTransform>().position = imageGoldBig.transform.position;
            imageGold.GetComponent<ImageGold>().SetTargetPosition(imageShop.transform.position);
            imageGold.GetComponent<ImageGold>().Move();
            Invoke("BonusGold", 0.66f);
        }
    }
    public void BonusGold() {
        controlMain.GetComponent<ControlMain>().Bonus(5);
    }

    /// <summary>
    /// MoveBottomButton and ResetBottomButton shift Images by f in opposite directions, so calls
    /// must be paired with equal values to return it to its place.
    /// </summary>
    public void MoveBottomButton(float f) {
        Images.GetComponent<RectTransform>().anchoredPosition3D += new Vector3(0, f, 0);
    }
    public void ResetBottomButton(float f) {
        Images.GetComponent<RectTransform>().anchoredPosition3D -= new Vector3(0, f, 0);
    }
    public Vector3 GetImageSelectPosition() {
        return imageSelect.GetComponent<RectTransform>().anchoredPosition3D;
    }
    public bool GetButtonNextInteractable() {
        return buttonNext.GetComponent<ButtonNext>().GetInteractable();
    }
}
