/*
 * Drives one grid tile on a UI canvas. Each frame Update runs three independent state machines:
 * moveMode for position (smooth follow, accelerating fall, two-swing shakes, Bezier arcs),
 * rotateMove for a rotation wobble and scaleMode for scale. Most public methods only set a mode or
 * a target and leave the motion to Update. Callers set the grid size, data position and offsets,
 * then call CalculateTargetPosition before SetPosition or any mode that aims at targetPosition.
 * The tile's row picks its parent from the array given to SetLayers, and HideImageAndMove lifts it
 * to the top layer.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageQuad : MonoBehaviour
{
    public GameObject preTextBonus;
    /// <summary>
    /// Indexed 0 for the plain look, 1 for selected and 2 for red, so it needs at least three
    /// entries.
    /// </summary>
    public Sprite[] sprite;

    private GameObject buttonBonusWord;

    private RectTransform rect;
    private Text text;
    private Vector3 textScale;

    private GameObject image;
    /// <summary>
    /// Scale mode 0 eases toward this; SelectedOnce raises it and Update drops it back to one,
    /// giving a single pulse.
    /// </summary>
    private Vector3 targetScale = Vector3.one;

    private Point dataPosition;
    private int no;
    private int l;

    private int height;
    private int width;

    [SerializeField]
    private int moveMode;
    /// <summary>
    /// 0 idle, 1 wobble, 2 return upright.
    /// </summary>
    private int rotateMove;
    private int scaleMode;

    private float heightOffset;

    /// <summary>
    /// Grid slot in anchored coordinates, filled by CalculateTargetPosition.
    /// </summary>
    private Vector3 targetPosition = Vector3.zero;
    private Vector3 velocity = Vector3.zero;
    private Vector3 scaleVelocity = Vector3.zero;

    private float offset;
    private float horizontalOffset;

    private readonly float smoothTime = 0.1f;
    private readonly float disableTime = 0.2f;
    private readonly float speedV = 1000f;
    private float speed;
    private float acce;
    private readonly float scale = 1.2f;

    /// <summary>
    /// Swing direction, shared by the horizontal and vertical shakes and by the rotation wobble.
    /// </summary>
    private bool isSwingingBack = false;
    private bool isCanOp;

    private bool isRed;

    private int VibrationCount;
    private int ShakeCount;

    /// <summary>
    /// Control points of the quadratic Bezier used by modes 4 and 7; startTime is when the current
    /// arc began.
    /// </summary>
    private Vector3 P0;
    private Vector3 P1;
    private Vector3 P2;
    private float startTime;

    private GameObject layerTop;
    private GameObject layerBottom;
    private GameObject[] layers;

    void Awake()
    {
        scaleMode = 0;
        isCanOp = true;
        rect = gameObject.GetComponent<RectTransform>();
        // Needs children named Text and Image; transform.Find returns null otherwise and the
        // .gameObject access throws.
        text = transform.Find("Text").gameObject.GetComponent<Text>();
        image = transform.Find("Image").gameObject;
        // Looked up once by name; GameObject.Find returns null if the button is absent or inactive
        // at this point, and MoveTextBonus depends on it.
        buttonBonusWord = GameObject.Find("ButtonBonusWord");
    }

    void Update()
    {
        //移动控制
        if (moveMode == 0)
        {
            //调整位置
            rect.anchoredPosition3D = Vector3.SmoothDamp(rect.anchoredPosition3D, targetPosition, ref velocity, smoothTime);
        }
        else if (moveMode == 1)
        {
            //向下移动
            if (rect.anchoredPosition3D.y - speed * Time.deltaTime > targetPosition.y)
            {
                // Falls by speed*deltaTime and gains acce per second; once the next step would
                // pass the target it snaps there and hands over to smooth follow.
                rect.anchoredPosition3D -= new Vector3(0, speed * Time.deltaTime, 0);
                speed += acce * Time.deltaTime;
            }
            else
            {
                rect.anchoredPosition3D = targetPosition;
                moveMode = 0;
            }
        }
        else if (moveMode == 2)
        {
            //水平震动
            if (isSwingingBack)
            {
                // Amplitude is 10% of tile width. Since isSwingingBack starts false the tile goes
                // right first, and after the second left extreme mode 8 brings it back.
                if (rect.anchoredPosition3D.x - speedV * Time.deltaTime > targetPosition.x - rect.sizeDelta.x * 0.1f)
                {
                    // Example: a 100 wide tile gives a 10 unit amplitude, so at speedV 1000 each
                    // 20 unit crossing takes about 0.02 s.
                    rect.anchoredPosition3D -= new Vector3(speedV * Time.deltaTime, 0, 0);
                }
                else
                {
                    isSwingingBack = false;
                    rect.anchoredPosition3D = targetPosition - new Vector3(rect.sizeDelta.x * 0.1f, 0, 0);
                    VibrationCount++;
                    if (VibrationCount == 2)
                    {
                        moveMode = 8;
                    }
                }
            }
            else
            {
                if (rect.anchoredPosition3D.x + speedV * Time.deltaTime < targetPosition.x + rect.sizeDelta.x * 0.1f)
                {
                    rect.anchoredPosition3D += new Vector3(speedV * Time.deltaTime, 0, 0);
                }
                else
                {
                    isSwingingBack = true;
                    rect.anchoredPosition3D = targetPosition + new Vector3(rect.sizeDelta.x * 0.1f, 0, 0);
                }
            }
        }
        else if (moveMode == 3)
        {
            //竖直震动
            if (isSwingingBack)
            {
                // Same shake on the y axis; the amplitude here is also taken from sizeDelta.x.
                if (rect.anchoredPosition3D.y - speedV * Time.deltaTime > targetPosition.y - rect.sizeDelta.x * 0.1f)
                {
                    rect.anchoredPosition3D -= new Vector3(0, speedV * Time.deltaTime, 0);
                }
                else
                {
                    isSwingingBack = false;
                    rect.anchoredPosition3D = targetPosition - new Vector3(0, rect.sizeDelta.x * 0.1f, 0);
                    VibrationCount++;
                    if (VibrationCount == 2)
                    {
                        // The shake ends on the lower extreme, so mode 9 only has to move upward.
                        moveMode = 9;
                    }
                }
            }
            else
            {
                if (rect.anchoredPosition3D.y + speedV * Time.deltaTime < targetPosition.y + rect.sizeDelta.x * 0.1f)
                {
                    rect.anchoredPosition3D += new Vector3(0, speedV * Time.deltaTime, 0);
                }
                else
                {
                    isSwingingBack = true;
                    rect.anchoredPosition3D = targetPosition + new Vector3(0, rect.sizeDelta.x * 0.1f, 0);
                }
            }
        }
        else if (moveMode == 4)
        {
            //消除后位置调整
            if ((Time.time - startTime) < 0.66)
            {
                // World-space arc; t = elapsed * 1.5 over 0.66 s reaches about 0.99, and the else
                // branch snaps to P2.
                rect.position = BezierCurve(P0, P1, P2, (Time.time - startTime) * 1.5f);
            }
            else
            {
                rect.position = P2;
                // Once landed the tile is moved under the bottom layer.
                rect.SetParent(layerBottom.transform);
            }
        }
        else if (moveMode == 5 || moveMode == 6)
        {
            //消除等待
        }
        else if (moveMode == 7)
        {
            //重置位置调整
            if ((Time.time - startTime) < 0.33)
            {
                // Anchored-space arc; t = elapsed * 3 over 0.33 s, then it snaps to P2 and returns
                // to smooth follow.
                rect.anchoredPosition3D = BezierCurve(P0, P1, P2, (Time.time - startTime) * 3);
            }
            else
            {
                rect.anchoredPosition3D = P2;
                moveMode = 0;
            }
        }
        else if (moveMode == 8)
        {
            //左震至中
            if (rect.anchoredPosition3D.x < targetPosition.x)
            {
                // Moves right from the left extreme at speedV until it reaches the slot x, then
                // snaps.
                rect.anchoredPosition3D += new Vector3(speedV * Time.deltaTime, 0, 0);
            }
            else
            {
                rect.anchoredPosition3D = targetPosition;
                moveMode = 0;
            }
        }
        else if (moveMode == 9)
        {
            //下震至中
            if (rect.anchoredPosition3D.y < targetPosition.y)
            {
                rect.anchoredPosition3D += new Vector3(0, speedV * Time.deltaTime, 0);
            }
            else
            {
                rect.anchoredPosition3D = targetPosition;
                moveMode = 0;
            }
        }
        //旋转选择控制
        if (rotateMove == 1)
        {
            //不断回调期待回正
            if (isSwingingBack)
            {
                // Starting upright the wobble adds 5 degrees a frame up to 10, then subtracts down
                // to 350 (one shake counted), then goes forward again; Euler z wraps into 0..360,
                // so the 350 and 349 bounds stand for the negative side.
                if (rect.eulerAngles.z < 11 || rect.eulerAngles.z > 350)
                {
                    rect.eulerAngles -= new Vector3(0, 0, 5);
                }
                else
                {
                    isSwingingBack = false;
                    ShakeCount++;
                    if (ShakeCount == 3)
                    {
                        // After three shakes it sits at 350 degrees; mode 2 adds 5 until z wraps
                        // below 339 (350, 355, 0) and then zeroes the rotation.
                        rotateMove = 2;
                    }
                }
            }
            else
            {
                if (rect.eulerAngles.z < 9 || rect.eulerAngles.z > 349)
                {
                    rect.eulerAngles += new Vector3(0, 0, 5);
                }
                else
                {
                    isSwingingBack = true;
                }
            }
        }
        else if (rotateMove == 2)
        {
            //回正
            if (rect.eulerAngles.z > 339)
            {
                rect.eulerAngles += new Vector3(0, 0, 5);
            }
            else
            {
                rect.eulerAngles = Vector3.zero;
                rotateMove = 0;
            }
        }
        //放大控制
        if (scaleMode == 0)
        {
            //单次缩小
            rect.localScale = Vector3.SmoothDamp(rect.localScale, targetScale, ref scaleVelocity, smoothTime * 0.5f);
            // Once the pulse is within 0.01 of the 1.2 peak the target falls back to one. Example:
            // from scale 1, SelectedOnce targets 1.2, and passing 1.19 sends it back toward 1.
            if (rect.localScale.x > scale - 0.01f)
            {
                targetScale = Vector3.one;
            }
        }
        else if (scaleMode == 1)
        {
            //缩小
            rect.localScale = Vector3.SmoothDamp(rect.localScale, targetScale, ref scaleVelocity, smoothTime * 2f);
        }
    }

    //设置文本
    public void SetText(string s)
    {
        text.text = s;
    }

    public void MoveTextBonus(int count)
    {
        // Spawns a flying copy of the letter on the top layer at the text's world position, scaled
        // like the text and sent toward the bonus button; SetLayerTop must have been called first.
        GameObject textBonus = Instantiate(preTextBonus);
        textBonus.GetComponent<RectTransform>().SetParent(layerTop.transform);
        textBonus.GetComponent<RectTransform>().position = text.GetComponent<RectTransform>().position;
        textBonus.GetComponent<TextBonus>().SetText(text.GetComponent<Text>().text);
        textBonus.GetComponent<TextBonus>().SetCount(count);
        textBonus.GetComponent<TextBonus>().SetScale(text.GetComponent<RectTransform>().localScale);
        textBonus.GetComponent<TextBonus>().SetTargetPosition(buttonBonusWord.GetComponent<RectTransform>().position);
        textBonus.GetComponent<TextBonus>().Move();
    }

    //设置图层
    public void SetLayerTop(GameObject l)
    {
        layerTop = l;
    }

    public void SetLayerBottom(GameObject l)
    {
        layerBottom = l;
    }

    public void SetLayers(GameObject[] ls)
    {
        layers = ls;
    }

    //设置大小
    public void SetSize(Vector2 size)
    {
        rect.sizeDelta = size;
        // The text rect is laid out at 130 by 130 and scaled to the tile, so a 65 wide tile gives
        // 0.5; the image uses the same factor and Show reuses it.
        text.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(130, 130);
        float scale = rect.sizeDelta.x / 130f; ;
        textScale = new Vector3(scale, scale, 1f);
        text.gameObject.GetComponent<RectTransform>().localScale = textScale;
        image.gameObject.GetComponent<RectTransform>().localScale = textScale;
    }

    //设置和获取编号
    public void SetNo(int i)
    {
        no = i;
    }

    public int GetNo()
    {
        return no;
    }

    public void SetL(int i)
    {
        l = i;
    }

    public int GetL()
    {
        return l;
    }

    //设置外部参数

    public void SetHeight(int i)
    {
        height = i;
    }

    public void SetWidth(int i)
    {
        width = i;
    }

    public void SetMoveMode(int mode)
    {
        // A request for smooth follow is ignored while the reset arc runs; mode 7 returns to 0 on
        // its own when the arc ends.
        if (mode == 0 && moveMode == 7)
        {
            return;
        }
        moveMode = mode;
    }

    public void SetOffset(float f)
    {
        offset = f;
    }

    public void SetHorizontalOffset(float f)
    {
        horizontalOffset = f;
    }

    public void SetSpeed(float f)
    {
        speed = f;
    }

    public void SetAcce(float f)
    {
        acce = f;
    }

    //设置数据信息
    public void SetDataPosition(Point p)
    {
        dataPosition = p;
        // Rows are parented counting from the end of layers: with five layers row 0 goes to
        // layers[4]. SetLayers must come first and i must be below the array length.
        rect.SetParent(layers[(layers.Length - 1) - p.i].transform);
    }

    public bool IsCanOperate()
    {
        return isCanOp;
    }

    public Point GetDataPosition()
    {
        // Built from the stored i and j.
        return new Point(dataPosition.i, dataPosition.j);
    }

    public void SetRed()
    {
        isRed = true;
        image.GetComponent<Image>().sprite = sprite[2];
    }

    public void SetWhite()
    {
        isRed = false;
        image.GetComponent<Image>().sprite = sprite[0];
    }

    public void SetSelected()
    {
        image.GetComponent<Image>().sprite = sprite[1];
    }

    public void ClearSelected()
    {
        // Restores red or plain depending on the last SetRed or SetWhite call.
        if (isRed)
        {
            image.GetComponent<Image>().sprite = sprite[2];
        }
        else
        {
            image.GetComponent<Image>().sprite = sprite[0];
        }
    }

    public void SelectedOnce()
    {
        // Aims 20% above the current scale; scale mode 0 in Update then brings it back to 1.
        targetScale = rect.localScale * scale;
    }

    public void HorizontalVibration()
    {
        // Starts after smoothTime (0.1 s) through Invoke, which finds the method by name, so
        // renaming SetModeHorizontal needs this string changed too.
        Invoke("SetModeHorizontal", smoothTime);
    }

    public void VerticalVibration()
    {
        Invoke("SetModeVertical", smoothTime);
    }

    public void SetModeZero()
    {
        moveMode = 0;
    }

    public void SetModeHorizontal()
    {
        moveMode = 2;
        // The count and the swing direction are reset so every shake makes two full swings,
        // starting rightward.
        VibrationCount = 0;
        isSwingingBack = false;
    }

    public void SetModeVertical()
    {
        moveMode = 3;
        VibrationCount = 0;
        isSwingingBack = false;
    }

    public void SetModeShake()
    {
        // Resets direction and count so each wobble makes three shakes; isSwingingBack is also
        // used by move modes 2 and 3.
        isSwingingBack = false;
        ShakeCount = 0;
        rotateMove = 1;
    }

    public void Show()
    {
        // The tile's own background goes fully transparent and the image fully opaque at the size
        // from SetSize; the text starts at alpha 0 before its TextAlpha Display call.
        gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        image.GetComponent<UIAlpha>().Display();
        image.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        image.GetComponent<UIScale>().SetTargetScale(textScale);
        image.GetComponent<RectTransform>().localScale = textScale;
        text.GetComponent<Text>().color = new Color(1f, 1f, 1f, 0f);
        text.GetComponent<TextAlpha>().Display();
    }

    public void Hide()
    {
        gameObject.GetComponent<UIAlpha>().Disapper();
        text.GetComponent<TextAlpha>().Disapper();
        image.GetComponent<UIAlpha>().Disapper();
        // Destroys the object disableTime (0.2 s) after the three Disapper calls.
        Invoke("DestroyQuad", disableTime);
    }

    public void HideImageAndMove(Vector3 position, Vector3 moveSize)
    {
        // Reparented to the top layer so it draws above the grid while flying.
        rect.SetParent(layerTop.transform);
        moveMode = 4;
        scaleMode = 1;
        P0 = rect.position;
        // The control point has the destination's x and the start's y, so the arc leaves
        // horizontally and turns toward P2.
        P1 = new Vector3(position.x, rect.position.y, position.z);
        P2 = position;
        startTime = Time.time;
        // Example: moveSize.x 50 on a 100 wide tile gives a target scale of 0.5, reached by scale
        // mode 1.
        float scale = moveSize.x / rect.sizeDelta.x;
        targetScale = new Vector3(scale, scale, 1);
        gameObject.GetComponent<UIAlpha>().Disapper();
        image.GetComponent<UIAlpha>().Disapper();
        image.GetComponent<UIScale>().Disapper();
        // IsCanOperate reports false from now on.
        isCanOp = false;
    }

    public void ResetMove()
    {
        moveMode = 7;
        P0 = rect.anchoredPosition3D;
        P2 = targetPosition;
        // P1 is the midpoint plus half the path rotated clockwise: from (0,0) to (100,0) it is
        // (50,-50), so the arc bows downward.
        Vector3 path = P2 - P0;
        Vector3 t = new Vector3(path.y, -path.x, path.z);
        P1 = P0 + (t + path) / 2;
        startTime = Time.time;
    }

    public void DestroyQuad()
    {
        Destroy(gameObject);
    }

    public void CalculateTargetPosition()
    {
        float w;
        // Centres the grid on the origin; width / 2 is integer division. Width 4, tile 100: w =
        // 200 - 50 = 150, so columns land at -150, -50, 50, 150. Width 3: w = 100, so columns land
        // at -100, 0, 100.
        if (width % 2 == 0)
        {
            w = (width / 2 * rect.sizeDelta.x) - (rect.sizeDelta.x / 2f);
        }
        else
        {
            w = (width / 2 * rect.sizeDelta.x);
        }
        float h;
        if (height % 2 == 0)
        {
            h = (height / 2 * rect.sizeDelta.y) - (rect.sizeDelta.y / 2f);
        }
        else
        {
            h = (height / 2 * rect.sizeDelta.y);
        }
        // Rows go downward as i grows; offset and horizontalOffset shift the whole grid.
        targetPosition = new Vector3(-w + dataPosition.j * rect.sizeDelta.x + horizontalOffset, h - dataPosition.i * rect.sizeDelta.y + offset, 0f);
    }

    public void SetPosition()
    {
        // Starts the tile above its slot by 1000 plus two tile heights per row below it plus one
        // tile width per column, so the falls are staggered. Example: height 5, tile 100, i 0, j 2
        // gives 1000 + 1000 + 200 = 2200 above.
        heightOffset = (height - dataPosition.i) * rect.sizeDelta.y * 2;
        heightOffset += dataPosition.j * rect.sizeDelta.x;
        rect.anchoredPosition3D = targetPosition + new Vector3(0, 1000f + heightOffset, 0);
    }

    public Vector3 BezierCurve(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        // Quadratic Bezier: t 0 gives p0, t 1 gives p2, and t 0.5 gives 0.25·p0 + 0.5·p1 +
        // 0.25·p2.
        return (1 - t) * (1 - t) * p0 + 2 * t * (1 - t) * p1 + t * t * p2;
    }
}
