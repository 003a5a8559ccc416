/*
 * Drives a Unity sub-level selection screen drawn with immediate-mode GUI, and a bomb shop window
 * that opens once an unlocked level is picked. The static LoadSubLevel has to run first. It reads
 * the unlocked counts and star scores from PlayerPrefs and computes the shared grid metrics that
 * DrawSubLevelButtons reads on every OnGUI pass. Update turns swipes or arrow keys into page
 * changes through ScrollPage and MoveSubLevelButtons, which ease currentSubLevelLeft toward the
 * target page offset. Choosing an unlocked level records it in LoadingController, queues a window
 * rect and stops paging input. OnGUI then shows ShopWindow, whose two buttons either save the
 * session's purchases or drop them, and both load the next scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public GUISkin skin;
    /// <summary>
    /// Replaces skin on screens 480 pixels wide or narrower. Both skins must define every custom
    /// style named in the GUI calls, such as "upgrade_button", "trans_button", "label_number",
    /// "confirm_box" and "back_button".
    /// </summary>
    public GUISkin skin480;
    public Texture2D[] backgrounds;

    /// <summary>
    /// Static so LoadSubLevel can set it before this component runs. OnGUI draws the grid for any
    /// value other than Main, while Update takes paging input only for SubLevel.
    /// </summary>
    public static ChooseLevel currentChoose;

    /// <summary>
    /// Digit textures indexed by digit value, used for level numbers and the star total. The star
    /// total also draws the last element and elements 5, 4 and 0 as fixed trailing textures.
    /// </summary>
    public Texture2D[] levelIcons;
    /// <summary>
    /// Element 0 is drawn for an earned star and element 1 for an unearned one.
    /// </summary>
    public Texture2D[] starIcons;
    private float startLeft;
    /// <summary>
    /// True while the upgrade notice is open. The upgrade button sets it and the notice's YES
    /// button clears it, and it is read only when the version is not full.
    /// </summary>
    private bool isShowingBox;

    public float volume = 1.0f;
    public float pitch = 1.0f;
    /// <summary>
    /// Index into subLevelsUnlocked that bounds the digit overlay. It is copied to
    /// LoadingController.paramInt when a level is chosen.
    /// </summary>
    public static int clickedLevel;
    public AudioClip audioClip;
    /// <summary>
    /// Stays false until the saved "lastplay" value parses, so the initial scroll is retried every
    /// frame until it succeeds.
    /// </summary>
    private bool isDefaultScrolled;
    /// <summary>
    /// Cleared when a level is picked, so swipes and arrow keys no longer page the grid behind the
    /// shop window. Nothing in this class sets it back to true.
    /// </summary>
    private bool isTouch = true;

    //Shop
    private int totalCoin;
    /// <summary>
    /// Bombs bought in the current shop session. They start at zero and are added to the stored
    /// counts only when the buy button is pressed.
    /// </summary>
    private int bombANum;
    private int bombBNum;
    private int bombCNum;

    /// <summary>
    /// Per-click prices, checked against and deducted from totalCoin in ShopWindow. The price
    /// digits drawn beside each bomb are fixed textures and do not read these values.
    /// </summary>
    private int BOMB_A_PRICE = 100;
    private int BOMB_B_PRICE = 200;
    private int BOMB_C_PRICE = 300;

    private UILabel equalA;
    private UILabel equalB;
    private UILabel equalC;
    private UILabel totalCoinLabel;
    private bool isShoped;

    public Texture2D shopBackground;
    public Texture2D shopTitle;
    public Texture2D[] bombIcons;
    public Texture2D[] coinIconNumbers;
    public Texture2D[] bombIconNumbers;
    public Texture2D coinIcon;
    public Texture2D coinIcons;
    public Texture2D addBombIcon;
    public Texture2D coinsBackground;
    public Texture2D buyButtoun;
    public Texture2D noBuyButton;

    //For subLevel
    public Texture2D[] sublevelIcons;
    public Texture2D[] pageIcons;
    public Texture2D BackButton;
    public Texture2D BigStar;

    /// <summary>
    /// Unlocked count for each of three parent levels. LoadSubLevel only ever raises an entry, so a
    /// smaller saved value never lowers a count this static already holds.
    /// </summary>
    public static int[] subLevelsUnlocked = new int[3];
    /// <summary>
    /// Sub-level count per parent. At 20 buttons a page, 180 gives 9 pages.
    /// </summary>
    public static int[] maxSubLevels = new int[] { 180, 180, 180 };
    /// <summary>
    /// Button side in pixels, Screen.width / 5.3, so that four buttons plus their gaps span the
    /// width.
    /// </summary>
    public static float subLevelButtonWidth;


    /// <summary>
    /// Current x of page 0's left edge. Page i is drawn at this value plus i * Screen.width, and
    /// ScrollPage eases it toward nextSubLevelLeft.
    /// </summary>
    public static float currentSubLevelLeft;
    public static float startSubLevelLeft;
    public static int numberItemPerRow = 4;
    public static int numberRowPerPage = 5;
    /// <summary>
    /// Overwritten by LoadSubLevel with maxSubLevels of the chosen parent. Buttons whose index
    /// reaches this value are not drawn.
    /// </summary>
    public static int numberSubLevelItems = 280;
    public static int numberSubLevelPages;
    public static int currentSubLevelPage;
    /// <summary>
    /// True while a slide is under way. MoveSubLevelButtons sets it, and ScrollPage clears it once
    /// the offset is within 0.5 pixel of the target.
    /// </summary>
    public static bool isMovingSubLevel;
    public static float nextSubLevelLeft;
    /// <summary>
    /// Vertical gap between rows (dY) and horizontal gap between buttons (dX). Both are computed
    /// once in LoadSubLevel from the screen size at that moment.
    /// </summary>
    public static float dY;
    public static float dX;
    /// <summary>
    /// X positions of the first touch at Began and at Ended, compared to find the swipe direction.
    /// </summary>
    private float touchBeginX;
    private float touchEndX;
    /// <summary>
    /// Holds window rects. Adding one opens ShopWindow, but only element 0 is ever drawn, so later
    /// clicks add rects that are never shown.
    /// </summary>
    ArrayList winArrayList = new ArrayList();
    /// <summary>
    /// Stars earned per sub-level index, parsed from "Star_Number". Levels past the end of the list
    /// show no stars, and counts above three still draw three.
    /// </summary>
    public static List<int> starNumbers = new List<int>();
    /// <summary>
    /// Holds indices 0 to n-1, where n is the unlocked count of the chosen parent. A button counts
    /// as unlocked exactly when its index is in this list.
    /// </summary>
    public static List<int> tmpUnlockedSubLevel = new List<int>();
    /// <summary>
    /// Sum of starNumbers, recomputed from zero on every LoadSubLevel call.
    /// </summary>
    private static int totalStars = 0;

	float top = 20;


	// Use this for initialization
	void Start()
	{
        // Plays the entry sound once. The coin balance is loaded here so shop clicks can spend
        // against it without writing PlayerPrefs until the buy button is pressed.
        NGUITools.PlaySound(audioClip, volume, pitch);

        totalCoin = PlayerPrefs.GetInt(Const.KEY_TOTAL_COIN, 0);

	}

    void OnGUI()
    {
        // OnGUI can run several times per frame, so the skin is chosen on each pass from the
        // current width. At exactly 480 the small skin is used.
        if (Screen.width <= 480)
        {
            GUI.skin = skin480;
        }
        else
        {
            GUI.skin = skin;
        }
        // Nothing is drawn for Main, and the grid is drawn for every other value.
        if (currentChoose == ChooseLevel.Main)
        {
			
        }        
        else
        {
            DrawSubLevelButtons();
        }

        // The upgrade prompt appears only for non-full versions. While the notice is open the
        // upgrade button is hidden, so it cannot be pressed again.
        if (LevelStart.version != Version.full)
        {
            if (isShowingBox)
            {
                DrawAnnounce();
            }
            else
            {
                Rect iconUpgradeRect = new Rect();
                // Uses integer arithmetic. At a height of 800 the height is 80 * 800 / 480 = 133
                // and the width 399, centered horizontally and resting on the bottom edge.
                iconUpgradeRect.height = 80 * Screen.height / 480;
                iconUpgradeRect.width = iconUpgradeRect.height * 3f;

                iconUpgradeRect.x = Screen.width / 2 - iconUpgradeRect.width / 2;
                iconUpgradeRect.y = Screen.height - iconUpgradeRect.height;

                if (GUI.Button(iconUpgradeRect, string.Empty, "upgrade_button"))
                {
                    isShowingBox = true;
                }
            }            
        }

        //display Message box
        var count = winArrayList.Count;
        if (count >= 1)
        {
            // GUILayout.Window returns the window rect after layout. Writing it back keeps that
            // rect for the next pass, and window id 0 is used for the shop.
            winArrayList[0] = GUILayout.Window(0, (Rect)winArrayList[0], ShopWindow, string.Empty);
        }
    }

    void Update()
    {
        // Runs regardless of currentChoose, so the grid opens scrolled toward the last played
        // level.
        if (!isDefaultScrolled)
        {
            try
            {
                // A saved "45" gives 45 / 20 = 2, so ScrollPage(2) advances two pages from the
                // current one, reaching page 2 from page 0. A value that fails to parse throws,
                // and the catch leaves the flag unset so the scroll is tried again next frame.
                var level = int.Parse(PlayerPrefs.GetString("lastplay", "0"));
                ScrollPage(level / 20);
                isDefaultScrolled = true;
            }
            catch (Exception)
            {
                
            }
            
        }
        // Paging input runs only while the grid is active and no level has been picked. This call
        // also advances the slide animation, so once isTouch is cleared any slide in progress
        // stops where it is.
        if (currentChoose == ChooseLevel.SubLevel && isTouch)
        {
            InputHandleInSubLevels();
        }
        // Escape leaves from any state, even while the shop window is open, and goes to the
        // LevelMain scene by way of the Loading scene.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            LoadingController.targetSceneName = "LevelMain";
            Application.LoadLevel("Loading");
            return;
        }
    }


    /// <summary>
    /// Must run before the grid is shown, because every layout static is computed here from the
    /// current screen size. A later change in screen size is not picked up until it is called
    /// again.
    /// </summary>
    public static void LoadSubLevel(int parentLevel)
    {
        // Expects a comma list with one entry per parent in order, for example "12,3,0", which
        // raises the three slots to at least 12, 3 and 0. Empty entries are skipped, and a
        // non-numeric entry makes int.Parse throw.
        if (PlayerPrefs.GetString("Sublevel_Unlocked") != string.Empty)
        {
            var levelArray = PlayerPrefs.GetString("Sublevel_Unlocked").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < levelArray.Length; i++)
            {
                var leveli = int.Parse(levelArray[i]);
                if (leveli > subLevelsUnlocked[i])
                {
                    subLevelsUnlocked[i] = leveli;
                }
            }
        }

        //starNumbers
        var starNumberStr = PlayerPrefs.GetString("Star_Number");
        // totalStars is reset even when the saved string is empty, and in that case starNumbers
        // keeps its previous contents.
        totalStars = 0;
        if (starNumberStr != string.Empty)
        {
            var starArray = starNumberStr.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            starNumbers.Clear();
            for (var i = 0; i < starArray.Length; i++)
            {
                var star = int.Parse(starArray[i]);
                starNumbers.Add(star);
                totalStars += star;
            }
        }

        // For example, a count of 12 puts indices 0 to 11 here, unlocking the first twelve
        // buttons.
        tmpUnlockedSubLevel.Clear();
        for (int i = 0; i < subLevelsUnlocked[parentLevel]; i++)
        {
            tmpUnlockedSubLevel.Add(i);
        }
        currentChoose = ChooseLevel.SubLevel;
		numberSubLevelItems = maxSubLevels[parentLevel];
		// 180 items / (4 * 5) per page = 9 pages.
		numberSubLevelPages = Mathf.CeilToInt(numberSubLevelItems / (numberItemPerRow * numberRowPerPage));
        // At a width of 480 this gives 480 / 5.3 ≈ 90.6.
        subLevelButtonWidth = Screen.width / (numberItemPerRow * 1.2f + 0.5f);
        // On a 480 x 800 screen, dY = (800 - 452.8) / 15 ≈ 23.1 and dX = (480 - 362.3) / 5 ≈ 23.5.
        // startSubLevelLeft is 22.6, and the page resets to 0 with no slide pending.
        dY = (Screen.height - numberRowPerPage * subLevelButtonWidth) / (numberRowPerPage + 10);
        dX = (Screen.width - numberItemPerRow * subLevelButtonWidth) / (numberItemPerRow + 1);
        startSubLevelLeft = subLevelButtonWidth * 0.25f;
        currentSubLevelLeft = startSubLevelLeft;
        nextSubLevelLeft = currentSubLevelLeft;
        currentSubLevelPage = 0;
    }

    private void InputHandleInSubLevels()
    {
        // A direct of 0 means no page change. ScrollPage is still called every frame so an ongoing
        // slide keeps easing.
        var direct = 0;

        // Touch swipes are read on Android and iOS, and arrow keys on every other platform.
        if (Application.platform == RuntimePlatform.Android ||
                    Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount > 0)
            {
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    touchBeginX = Input.touches[0].position.x;
                }
                if (Input.touches[0].phase == TouchPhase.Ended)
                {
                    touchEndX = Input.touches[0].position.x;
                    // A swipe to the left, where x decreases, moves to the next page, and one to
                    // the right goes back one page. A tap with no movement leaves the page.
                    if (touchBeginX - touchEndX > 0)
                    {
                        direct = 1;
                    }
                    else if (touchBeginX - touchEndX < 0)
                    {
                        direct = -1;
                    }
                }
            }
        }
        else
        {
            // Right arrow moves to the next page and left arrow to the previous one. If both are
            // pressed in the same frame, left wins because it is checked last.
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                direct = 1;
            }
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                direct = -1;
            }
        }

        ScrollPage(direct);
    }

    /// <summary>
    /// A nonzero direct sets a new target offset, and each call then takes one easing step.
    /// </summary>
    private void ScrollPage(int direct)
    {
        if (direct != 0)
        {
            nextSubLevelLeft = MoveSubLevelButtons(direct);
            direct = 0;
        }
        if (isMovingSubLevel)
        {
            // Each step covers 3 * deltaTime of the remaining distance, about 5% per frame at 60
            // fps: a 480-pixel gap shrinks to 456 after one frame. Easing stops within 0.5 pixel,
            // so the offset can rest up to half a pixel short of the target.
            currentSubLevelLeft = Mathf.Lerp(currentSubLevelLeft, nextSubLevelLeft, 3.0f * Time.deltaTime);
            if (Mathf.Abs(nextSubLevelLeft - currentSubLevelLeft) <= 0.5f)
            {
                isMovingSubLevel = false;
            }
        }
    }

    /// <summary>
    /// Changes the page by direct, clamps it to 0 through numberSubLevelPages - 1, and returns that
    /// page's target offset. On a 480-wide screen, page 2 gives 22.6 - 2 * 480 = -937.4. A swipe
    /// past either end still sets isMovingSubLevel, but the target does not move.
    /// </summary>
    private float MoveSubLevelButtons(int direct)
    {
        isMovingSubLevel = true;
        currentSubLevelPage += direct;
        if (currentSubLevelPage < 0)
        {
            currentSubLevelPage = 0;
        }
        if (currentSubLevelPage > numberSubLevelPages - 1)
        {
            currentSubLevelPage = numberSubLevelPages - 1;
        }
        
        return startSubLevelLeft - currentSubLevelPage * Screen.width;
    }

    /// <summary>
    /// Linear search that calls t.Equals on each element. A null t therefore throws
    /// NullReferenceException on a non-empty array, while null elements simply compare unequal.
    /// </summary>
    bool Contains<T>(T[] ts, T t)
    {
        foreach (T a in ts)
        {
            if (t.Equals(a))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Draws the background, the button grid for nearby pages, one dot per page, the back button
    /// and the star total, all from the statics set in LoadSubLevel.
    /// </summary>
    private void DrawSubLevelButtons()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgrounds[0], ScaleMode.StretchToFill);

        int number = 0;
        for (var i = 0; i < numberSubLevelPages; i++)
        {
            // A page is drawn only if its left edge lies between -Screen.width and 2 *
            // Screen.width. At offset -937.4 on a 480-wide screen, page 0 at -914.8 is skipped,
            // while pages 1 to 4 are drawn.
            var left = currentSubLevelLeft + i * Screen.width;
            if (left > -Screen.width && left < (2 * Screen.width))
            {
                for (var row = 0; row < numberRowPerPage; row++)
                {
                    for (var item = 0; item < numberItemPerRow; item++)
                    {
                        // Zero-based index across pages. Page 1, row 2, item 3 gives 20 + 8 + 3 =
                        // 31, which is shown as 32.
                        var level = i * (numberItemPerRow * numberRowPerPage) + row * numberItemPerRow + item;
                        if (level < numberSubLevelItems)
                        {
                            var texture = sublevelIcons[0];
                            var isLock = true;
                            if (tmpUnlockedSubLevel.Contains(level))
                            {
                                isLock = false;
                                texture = sublevelIcons[1];
                            }

                            var buttonRect = new Rect();
                            buttonRect.width = subLevelButtonWidth;
                            buttonRect.height = buttonRect.width;
                            // Rows start below a 6% top margin. With the 480 x 800 numbers, row 0
                            // sits at y = 48 + 23.1 = 71.1.
                            buttonRect.y = Screen.height * 0.06f + (dY + buttonRect.height) * row + dY;
							buttonRect.x = left + (dX + buttonRect.width) * item;    
                            // Buttons whose x lies entirely off the left or right edge are not
                            // drawn or clickable.
                            if (buttonRect.x > -buttonRect.width && buttonRect.x < Screen.width)
                            {
                                GUI.DrawTexture(buttonRect, texture); //Select level button in subLevels

                                // Unlocked buttons also get their number as text in the
                                // "label_number" style, drawn in addition to the digit textures
                                // below.
                                if (!isLock)
                                {
                                    GUI.Label(buttonRect, (level + 1).ToString(), "label_number");
                                }
                                // A transparent button over the texture catches the click. Locked
                                // buttons take the click but do nothing.
                                if (GUI.Button(buttonRect, string.Empty, "trans_button"))
                                {
                                    if (!isLock)
                                    {
                                        // Records the parent in paramInt and the zero-based
                                        // sub-level in currentLevel. The shop rect is offset by
                                        // (-25, -50) and enlarged, and ShopWindow adds 25 and 50
                                        // back to its own positions so its content lands on
                                        // screen.
                                        LoadingController.paramInt = clickedLevel;
                                        LoadingController.gameStatus.currentLevel = level;

                                        winArrayList.Add(new Rect(-25f, -50f, Screen.width + 50f, Screen.height + 55f));
                                        isTouch = false;
                                    }
                                }

                                #region Number of level
                                // The digit overlay is bounded by subLevelsUnlocked[clickedLevel].
                                if (level < subLevelsUnlocked[clickedLevel])
                                {
                                    var buttonNumberRect = new Rect();
                                    buttonNumberRect.width = buttonRect.width / 3;
                                    buttonNumberRect.height = buttonRect.width / 2;
                                    buttonNumberRect.x = buttonRect.x - buttonRect.width / 5;
                                    buttonNumberRect.y = buttonRect.y + buttonRect.height - buttonRect.width / 1.25f;
                                    number = level + 1;
                                    // For 125, donvi = 5, chuc = (125 / 10 in integer division) %
                                    // 10 = 2, and tram = 1. A four-digit number matches no case
                                    // below, so no digits are drawn for it.
                                    var donvi = (number % 100) % 10;
                                    var chuc = Mathf.FloorToInt(number / 10) % 10;
                                    var tram = Mathf.FloorToInt(number / 100);
                                    
                                    // The digit count sets the layout. One digit starts 1.5 widths
                                    // in, two digits step a full width, and three digits step 0.8
                                    // width so they overlap slightly.
                                    switch (number.ToString().Length)
                                    {
                                        case 1:
                                        {
                                            var digitTexture = levelIcons[donvi];
                                            buttonNumberRect.x += buttonNumberRect.width * 1.5f;
                                            GUI.DrawTexture(buttonNumberRect, digitTexture);
                                            break;
                                        }

                                        case 2:
                                        {
                                            var digitTexture = levelIcons[chuc];
                                            buttonNumberRect.x += buttonNumberRect.width;
                                            GUI.DrawTexture(buttonNumberRect, digitTexture);

                                            digitTexture = levelIcons[donvi];
                                            buttonNumberRect.x += buttonNumberRect.width;
                                            GUI.DrawTexture(buttonNumberRect, digitTexture);
                                            break;
                                        }

                                        case 3:
                                        {
                                            var digitTexture = levelIcons[tram];
                                            buttonNumberRect.x += buttonNumberRect.width * 0.8f;
                                            GUI.DrawTexture(buttonNumberRect, digitTexture);
                                            digitTexture = levelIcons[chuc];
                                            buttonNumberRect.x += buttonNumberRect.width * 0.8f;
                                            GUI.DrawTexture(buttonNumberRect, digitTexture);
                                            digitTexture = levelIcons[donvi];
                                            buttonNumberRect.x += buttonNumberRect.width * 0.8f;
                                            GUI.DrawTexture(buttonNumberRect, digitTexture);
                                            break;
                                        }
                                    }
                                }
                                #endregion

                                #region Score
                                if (level < starNumbers.Count)
                                {
                                    
                                    // Starts one third-width left of the button, so the first step
                                    // in the loop brings it to the button's left edge.
                                    var lineStarRect = new Rect(buttonRect.x - buttonRect.width / 3,
                                        buttonRect.y + buttonRect.height - buttonRect.width / 3, buttonRect.width / 3,
                                        buttonRect.width / 3);
                                    if (starNumbers[level] > 0)
                                    {
                                        // Each star moves one width right. The y offset rises by
                                        // width/8 for stars 0 and 2 and drops back for star 1, so
                                        // the outer stars sit higher than the middle one.
                                        for (int j = 0; j < 3; j++)
                                        {
                                            lineStarRect.x += lineStarRect.width;
                                            if ((j % 2) == 0)
                                            {
                                                lineStarRect.y -= buttonRect.width/8;
                                            }
                                            else
                                            {
                                                lineStarRect.y += buttonRect.width/8;
                                            }
                                        // Two earned stars draw starIcons[0] twice and
                                        // starIcons[1] once. A count of zero skips the whole row.
                                        var star = j < starNumbers[level] ? starIcons[0] : starIcons[1];
                                        GUI.DrawTexture(lineStarRect, star);
                                        }
                                    }
                                    
                                }
                                #endregion
                            }
                        }
                    }
                }
            }

            /* for dot */
            var rect = new Rect();                                              
            // The dots are placed below the numberRowPerPage rows using the same dY and button
            // size as the grid.
            rect.y = Screen.height * 0.04f + (dY + subLevelButtonWidth) * numberRowPerPage + dY;
            // Dots take 9% of the width each, starting at 9%. Nine pages end at 90% of the width,
            // and ten pages end at 99%.
            rect.x = Screen.width * 0.09f + Screen.width * 0.09f * i;
            rect.width = Screen.width * 0.09f;
            rect.height = Screen.height * 0.02f;
            var dotTexture = pageIcons[0];
            // The highlight follows currentSubLevelPage, which changes at once while the grid is
            // still sliding.
            if (i == currentSubLevelPage)
            {
                dotTexture = pageIcons[1];
            }
            GUI.DrawTexture(rect, dotTexture);
        }

        // Placed 3% of the height below the dot row and sized from the screen height. A click
        // loads LevelMain through Loading and returns, so the star total is not drawn on that
        // pass.
        var backButtonRect = new Rect(startSubLevelLeft, Screen.height * 0.04f + (dY + subLevelButtonWidth) * numberRowPerPage + dY + Screen.height * 0.03f, Screen.height * 0.102f, Screen.height * 0.103f);
        GUI.DrawTexture(backButtonRect, BackButton);
        if (GUI.Button(backButtonRect, string.Empty, "back_button"))
        {
            LoadingController.targetSceneName = "LevelMain";
			Application.LoadLevel("Loading");
			return;
        }

        #region Big star
        var bigStarRect = new Rect();
        // The big star is 15% of the screen width and square.
        bigStarRect.width = Screen.width * 0.15f;
        bigStarRect.height = bigStarRect.width;
        bigStarRect.y = backButtonRect.y;
        // For a total of 37, starDonvi is 7, starChuc is 3 and starTram is 0.
        var starDonvi = (totalStars % 100) % 10;
        var starChuc = Mathf.FloorToInt(totalStars / 10) % 10;
        var starTram = Mathf.FloorToInt(totalStars / 100);

        var starNumberStarRect = new Rect();//number
        starNumberStarRect.width = Screen.width * 0.055f;
        starNumberStarRect.height = Screen.height * 0.05f;

        // Right-aligns the star and the textures after it: the digits plus four fixed ones. For 37
        // on a 480-wide screen, six slots of 26.4 take 158.4, so x = 480 - (22.6 + 158.4 + 72) =
        // 227 and the digits start at 299.
        bigStarRect.x =
            Screen.width - (startSubLevelLeft + (totalStars.ToString().Length + 4) * starNumberStarRect.width +
                         bigStarRect.width);
        starNumberStarRect.x = bigStarRect.x + bigStarRect.width;
        starNumberStarRect.y = Screen.height * 0.04f + (dY + subLevelButtonWidth) * numberRowPerPage + dY + Screen.height * 0.05f + (Screen.width * 0.11f - Screen.height * 0.05f) / 2;

        GUI.DrawTexture(bigStarRect, BigStar);
        // Each case draws the digits and then the last levelIcons element followed by elements 5,
        // 4 and 0. A total of four or more digits matches no case, so only the big star is drawn.
        switch (totalStars.ToString().Length)
        {
            case 1:
                {
                    var starTexture = levelIcons[starDonvi];
                    GUI.DrawTexture(starNumberStarRect, starTexture);

                    starTexture = levelIcons[levelIcons.Length - 1];
                    starNumberStarRect.x += starNumberStarRect.width;
                    GUI.DrawTexture(starNumberStarRect, starTexture);

                    starTexture = levelIcons[5];
                    starNumberStarRect.x += starNumberStarRect.width;
                    GUI.DrawTexture(starNumberStarRect, starTexture);
                    starTexture = levelIcons[4];
                    starNumberStarRect.x += starNumberStarRect.width;
                    GUI.DrawTexture(starNumberStarRect, starTexture);
                    starTexture = levelIcons[0];
                    starNumberStarRect.x += starNumberStarRect.width;
                    GUI.DrawTexture(starNumberStarRect, starTexture);
                    break;
                }

            case 2:
                {
                    var starTexture = levelIcons[starChuc];
                    GUI.DrawTexture(starNumberStarRect, starTexture);

                    starTexture = levelIcons[starDonvi];
                    starNumberStarRect.x += starNumberStarRect.width;
                    GUI.DrawTexture(starNumberStarRect, starTexture);

                    starTexture = levelIcons[levelIcons.Length - 1];
                    starNumberStarRect.x += starNumberStarRect.width;
                    GUI.DrawTexture(starNumberStarRect, starTexture);

                    starTexture = levelIcons[5];
                    starNumberStarRect.x += starNumberStarRect.width;
                    GUI.DrawTexture(starNumberStarRect, starTexture);
                    starTexture = levelIcons[4];
                    starNumberStarRect.x += starNumberStarRect.width;
                    GUI.DrawTexture(starNumberStarRect, starTexture);
                    starTexture = levelIcons[0];
                    starNumberStarRect.x += starNumberStarRect.width;
                    GUI.DrawTexture(starNumberStarRect, starTexture);
                    break;
                }

            case 3:
                {
                    var starTexture = levelIcons[starTram];
                    GUI.DrawTexture(starNumberStarRect, starTexture);

                    starTexture = levelIcons[starChuc];
                    starNumberStarRect.x += starNumberStarRect.width;
                    GUI.DrawTexture(starNumberStarRect, starTexture);

                    starTexture = levelIcons[starDonvi];
                    starNumberStarRect.x += starNumberStarRect.width;
                    GUI.DrawTexture(starNumberStarRect, starTexture);

                    starTexture = levelIcons[levelIcons.Length - 1];
                    starNumberStarRect.x += starNumberStarRect.width;
                    GUI.DrawTexture(starNumberStarRect, starTexture);

                    starTexture = levelIcons[5];
                    starNumberStarRect.x += starNumberStarRect.width;
                    GUI.DrawTexture(starNumberStarRect, starTexture);
                    starTexture = levelIcons[4];
                    starNumberStarRect.x += starNumberStarRect.width;
                    GUI.DrawTexture(starNumberStarRect, starTexture);
                    starTexture = levelIcons[0];
                    starNumberStarRect.x += starNumberStarRect.width;
                    GUI.DrawTexture(starNumberStarRect, starTexture);
                    break;
                }
        }
        #endregion
    }

    /* ANNOUNCE ME */
    private void DrawAnnounce()
    {
        // GUI.depth is raised to -2 for the notice and restored afterwards, so the value seen by
        // the rest of this OnGUI pass is unchanged.
        var previousDepth = GUI.depth;
		GUI.depth = -2;
        Rect announceRect = new Rect();
        // At a height of 800 the box is 333.3 tall and 500 wide, centered on screen.
        announceRect.height = Screen.height * 10 / 24f;
        announceRect.width = announceRect.height * 1.5f;
        announceRect.x = Screen.width / 2 - announceRect.width / 2;
        announceRect.y = Screen.height / 2 - announceRect.height / 2;

        GUI.Box(
            announceRect,
            "Opp!You must upgrade to full version to play this level!",
            "confirm_box"
        );

        // The YES button is square with side height * 5 / 48, which is 83.3 at 800. It sits one
        // side-length right of center and 1.25 side-lengths below center.
        announceRect.width = Screen.height* 5 / 48f;
        announceRect.height = announceRect.width;

        announceRect.x = Screen.width / 2 + announceRect.width;
        announceRect.y = Screen.height / 2 + announceRect.height * 1.25f;

        if (GUI.Button (
            announceRect, 
            "YES", 
            "confirm_button"
        ))
        {
                isShowingBox = false;
        }
		GUI.depth = previousDepth;
    }

    /// <summary>
    /// Coordinates here are relative to the window placed at (-25, -50), so the +25 and +50 terms
    /// center the panel on screen. Three rows with the same layout show each bomb, its owned count,
    /// a fixed price and an add button that buys one if affordable, followed by the balance and the
    /// buy and no-buy buttons.
    /// </summary>
    private void ShopWindow(int windowID)
    {
        GUILayout.BeginVertical();
        GUILayout.EndVertical();

        var backgroundRect = new Rect();
        // On a 480 x 800 screen the panel is 408 x 480. Its window position is (61, 210), which
        // lands on screen at (36, 160).
        backgroundRect.width = Screen.width * 0.85f;
        backgroundRect.height = Screen.height * 0.6f;
        backgroundRect.x = (Screen.width - backgroundRect.width) / 2 + 25;
        backgroundRect.y = (Screen.height - backgroundRect.height) / 2 + 50;

        GUI.DrawTexture(backgroundRect, shopBackground);

        var titleRect = new Rect();
        titleRect.width = Screen.width * 0.35f;
        titleRect.height = Screen.height * 0.08f;
        titleRect.x = (Screen.width - titleRect.width) / 2 + 25;
        titleRect.y = backgroundRect.y - titleRect.height / 2 + Screen.height * 0.02f;
        GUI.DrawTexture(titleRect, shopTitle);

        #region Bomb A

        var bombARect = new Rect();
        bombARect.width = Screen.width * 0.13f;
        bombARect.height = Screen.width * 0.145f;
        bombARect.x = backgroundRect.x + Screen.width * 0.18f;
        bombARect.y = titleRect.y + titleRect.height + Screen.height * 0.04f;
        GUI.DrawTexture(bombARect, bombIcons[0]);

        var bombNumberRect = new Rect();
        bombNumberRect.width = Screen.width * 0.045f;
        bombNumberRect.height = Screen.height * 0.04f;

        bombNumberRect.x = bombARect.x;
        bombNumberRect.y = bombARect.y + bombARect.height - bombNumberRect.height;

        // Each digit of the count picks a texture by value. A count of 12 draws bombIconNumbers[1]
        // and then [2] along the icon's bottom edge.
        string number = bombANum.ToString();
        for (int j = 0; j < number.Length; j++)
        {
            var texture = bombIconNumbers[int.Parse(number.Substring(j, 1))];
            bombNumberRect.x = bombARect.x + bombNumberRect.width * j;
            GUI.DrawTexture(bombNumberRect, texture);
        }

        //end bomb number

        var equalRect = new Rect();
        equalRect.width = Screen.width * 0.045f;
        equalRect.height = Screen.height * 0.04f;

        equalRect.x = bombARect.x + bombARect.width + Screen.width * 0.02f;
        equalRect.y = bombARect.y + (bombARect.height - bombNumberRect.height) / 2;

        // coinIconNumbers is indexed by digit value, as in the balance below, so this row always
        // shows the digits 1, 0, 0.
        var priceTextureA = coinIconNumbers[1];
        GUI.DrawTexture(equalRect, priceTextureA);
        equalRect.x += equalRect.width;

        priceTextureA = coinIconNumbers[0];
        GUI.DrawTexture(equalRect, priceTextureA);
        equalRect.x += equalRect.width;

        priceTextureA = coinIconNumbers[0];
        GUI.DrawTexture(equalRect, priceTextureA);

        var coinIconARect = new Rect();
        coinIconARect.width = Screen.width * 0.08f;
        coinIconARect.height = coinIconARect.width;

        coinIconARect.x = equalRect.x + equalRect.width + Screen.width * 0.02f;
        coinIconARect.y = bombARect.y + (bombARect.height - coinIconARect.height) / 2;
        GUI.DrawTexture(coinIconARect, coinIcon);

        var addBombRect = new Rect();
        addBombRect.width = Screen.width * 0.1f;
        addBombRect.height = Screen.width * 0.11f;

        addBombRect.x = coinIconARect.x + coinIconARect.width + Screen.width * 0.02f;
        addBombRect.y = bombARect.y + (bombARect.height - addBombRect.height) / 2;
        GUI.DrawTexture(addBombRect, addBombIcon);
        // With 250 coins, two clicks leave 50 coins and two bombs, and a third click does nothing
        // because the price exceeds the balance.
        if (GUI.Button(addBombRect, string.Empty, "back_button"))
        {
            if (BOMB_A_PRICE <= totalCoin)
            {
                bombANum++;
                totalCoin -= BOMB_A_PRICE;
            }
        }
                    
        #endregion

        #region Bomb B

        // Same layout as bomb A, placed one row lower with a 1% gap.
        var bombBRect = new Rect();
        bombBRect.width = Screen.width * 0.13f;
        bombBRect.height = Screen.width * 0.145f;
        bombBRect.x = backgroundRect.x + Screen.width * 0.18f;
        bombBRect.y = bombARect.y + bombARect.height + Screen.height * 0.01f;
        GUI.DrawTexture(bombBRect, bombIcons[1]);

        var bombBNumberRect = new Rect();
        bombBNumberRect.width = Screen.width * 0.045f;
        bombBNumberRect.height = Screen.height * 0.04f;

        bombBNumberRect.x = bombBRect.x;
        bombBNumberRect.y = bombBRect.y + bombBRect.height - bombBNumberRect.height;

        number = bombBNum.ToString();
 
        for (int k = 0; k < number.Length; k++)
        {
            var texture = bombIconNumbers[int.Parse(number.Substring(k, 1))];
            bombBNumberRect.x = bombBRect.x + bombBNumberRect.width * k;
            GUI.DrawTexture(bombBNumberRect, texture);
        }

        //end bomb number

        var equalBRect = new Rect();
        equalBRect.width = Screen.width * 0.045f;
        equalBRect.height = Screen.height * 0.04f;

        equalBRect.x = bombBRect.x + bombBRect.width + Screen.width * 0.02f;
        equalBRect.y = bombBRect.y + (bombBRect.height - bombBNumberRect.height) / 2;

        // Fixed digits 2, 0, 0.
        var priceTextureB = coinIconNumbers[2];
        GUI.DrawTexture(equalBRect, priceTextureB);
        equalBRect.x += equalBRect.width;

        priceTextureB = coinIconNumbers[0];
        GUI.DrawTexture(equalBRect, priceTextureB);
        equalBRect.x += equalBRect.width;

        priceTextureB = coinIconNumbers[0];
        GUI.DrawTexture(equalBRect, priceTextureB);

        var coinIconBRect = new Rect();
        coinIconBRect.width = Screen.width * 0.08f;
        coinIconBRect.height = coinIconBRect.width;

        coinIconBRect.x = equalBRect.x + equalBRect.width + Screen.width * 0.02f;
        coinIconBRect.y = bombBRect.y + (bombBRect.height - coinIconBRect.height) / 2;
        GUI.DrawTexture(coinIconBRect, coinIcon);

        var addBombBRect = new Rect();
        addBombBRect.width = Screen.width * 0.1f;
        addBombBRect.height = Screen.width * 0.11f;

        addBombBRect.x = coinIconBRect.x + coinIconBRect.width + Screen.width * 0.02f;
        addBombBRect.y = bombBRect.y + (bombBRect.height - addBombBRect.height) / 2;
        GUI.DrawTexture(addBombBRect, addBombIcon);
             
        if (GUI.Button(addBombBRect, string.Empty, "back_button"))
        {
            if (BOMB_B_PRICE <= totalCoin)
            {
                bombBNum++;
                totalCoin -= BOMB_B_PRICE;
            }
        }
        #endregion

        #region BombC
        // Same layout again, one row below bomb B.
        var bombCRect = new Rect();
        bombCRect.width = Screen.width * 0.13f;
        bombCRect.height = Screen.width * 0.145f;
        bombCRect.x = backgroundRect.x + Screen.width * 0.18f;
        bombCRect.y = bombBRect.y + bombBRect.height + Screen.height * 0.01f;
        GUI.DrawTexture(bombCRect, bombIcons[2]);

        Rect bombCNumberRect = new Rect();
        bombCNumberRect.width = Screen.width * 0.045f;
        bombCNumberRect.height = Screen.height * 0.04f;

        bombCNumberRect.x = bombCRect.x;
        bombCNumberRect.y = bombCRect.y + bombCRect.height - bombCNumberRect.height;

        number = bombCNum.ToString();

        for (int k = 0; k < number.Length; k++)
        {
            var texture = bombIconNumbers[int.Parse(number.Substring(k, 1))];
            bombCNumberRect.x = bombCRect.x + bombCNumberRect.width * k;
            GUI.DrawTexture(bombCNumberRect, texture);
        }

        //end bomb number

        var equalCRect = new Rect();
        equalCRect.width = Screen.width * 0.045f;
        equalCRect.height = Screen.height * 0.04f;

        equalCRect.x = bombCRect.x + bombCRect.width + Screen.width * 0.02f;
        equalCRect.y = bombCRect.y + (bombCRect.height - bombCNumberRect.height) / 2;

        // Fixed digits 3, 0, 0.
        var priceTextureC = coinIconNumbers[3];
        GUI.DrawTexture(equalCRect, priceTextureC);
        equalCRect.x += equalCRect.width;

        priceTextureC = coinIconNumbers[0];
        GUI.DrawTexture(equalCRect, priceTextureC);
        equalCRect.x += equalCRect.width;

        priceTextureC = coinIconNumbers[0];
        GUI.DrawTexture(equalCRect, priceTextureC);

        var coinIconCRect = new Rect();
        coinIconCRect.width = Screen.width * 0.08f;
        coinIconCRect.height = coinIconCRect.width;

        coinIconCRect.x = equalCRect.x + equalCRect.width + Screen.width * 0.02f;
        coinIconCRect.y = bombCRect.y + (bombCRect.height - coinIconCRect.height) / 2;
        GUI.DrawTexture(coinIconCRect, coinIcon);

        var addBombCRect = new Rect();
        addBombCRect.width = Screen.width * 0.1f;
        addBombCRect.height = Screen.width * 0.11f;

        addBombCRect.x = coinIconCRect.x + coinIconCRect.width + Screen.width * 0.02f;
        addBombCRect.y = bombCRect.y + (bombCRect.height - addBombCRect.height) / 2;
        GUI.DrawTexture(addBombCRect, addBombIcon);
             
        if (GUI.Button(addBombCRect, string.Empty, "back_button"))
        {
            if (BOMB_C_PRICE <= totalCoin)
            {
                bombCNum++;
                totalCoin -= BOMB_C_PRICE;
            }
        }
        #endregion

        #region Coins
        // The balance strip is centered in the panel below the bomb C row.
        var coinAmount = new Rect();
        coinAmount.width = Screen.width*0.38f;
        coinAmount.height = Screen.height*0.07f;

        coinAmount.x = backgroundRect.x + (backgroundRect.width - coinAmount.width)/2;
        coinAmount.y = addBombCRect.y + addBombCRect.height + Screen.height*0.02f;

        var coinRect = new Rect();
        coinRect.width = Screen.width*0.12f;
        coinRect.height = Screen.width*0.12f;
        coinRect.x = coinAmount.x + Screen.width*0.03f;
        coinRect.y = coinAmount.y + (coinAmount.height - coinRect.height)/2;
        GUI.DrawTexture(coinRect, coinIcons);

        var coinNumber = new Rect();
        coinNumber.width = Screen.width*0.045f;
        coinNumber.height = Screen.height*0.04f;

        coinNumber.x = coinRect.x + coinRect.width;
        coinNumber.y = coinAmount.y + (coinAmount.height - coinNumber.height)/2;

        // Shows the unsaved balance. Starting from 450 and buying one bomb A shows 350.
        string coinNumberStr = totalCoin.ToString();

        for (int k = 0; k < coinNumberStr.Length; k++)
        {
            var texture = coinIconNumbers[int.Parse(coinNumberStr.Substring(k, 1))];
            coinNumber.x = coinRect.x + coinRect.width  + coinNumber.width * k + Screen.width*0.03f;
            GUI.DrawTexture(coinNumber, texture);
        }
        #endregion

        #region Buy Action
        var buyButtonRect = new Rect();
        buyButtonRect.width = Screen.width*0.22f;
        buyButtonRect.height = Screen.height*0.1f;
        buyButtonRect.x = backgroundRect.x + Screen.width*0.1f;
        buyButtonRect.y = coinAmount.y + coinAmount.height + Screen.height*0.01f;
        GUI.DrawTexture(buyButtonRect, buyButtoun);

        // Saves the spent balance and adds this session's bombs to the stored counts, so 3 stored
        // plus 2 bought stores 5. It then loads the game scene through Loading.
        if (GUI.Button(buyButtonRect, string.Empty, "back_button"))
        {
            PlayerPrefs.SetInt(Const.KEY_TOTAL_COIN, totalCoin);
            PlayerPrefs.SetInt(Const.KEY_BOMB_CROSS, bombANum + PlayerPrefs.GetInt(Const.KEY_BOMB_CROSS, 0));
            PlayerPrefs.SetInt(Const.KEY_BOMB_XX, bombBNum + PlayerPrefs.GetInt(Const.KEY_BOMB_XX, 0));
            PlayerPrefs.SetInt(Const.KEY_BOMB_3H3V, bombCNum + PlayerPrefs.GetInt(Const.KEY_BOMB_3H3V, 0));

            LoadingController.targetSceneName = "EasyClixClassic";
            Application.LoadLevel("Loading");
            return;
        }

        
        var noBuyRect = new Rect();
        noBuyRect.width = Screen.width * 0.22f;
        noBuyRect.height = Screen.height * 0.1f;
        noBuyRect.x = backgroundRect.x + backgroundRect.width - noBuyRect.width - Screen.width * 0.1f;
        noBuyRect.y = coinAmount.y + coinAmount.height + Screen.height * 0.01f;
        GUI.DrawTexture(noBuyRect, noBuyButton);

        // Writes nothing, so the bombs bought and coins spent in this session are dropped, and the
        // next Start reloads the saved balance.
        if (GUI.Button(noBuyRect, string.Empty, "back_button"))
        {
            LoadingController.targetSceneName = "EasyClixClassic";
			Application.LoadLevel("Loading");
			return;
        }
        #endregion
    }
}
