/*
 * Shows an integer value as a bar in one of three modes chosen by type: toggling child objects,
 * resizing a tiled image, or setting an image's fill amount. Initialize runs once, from Awake or
 * from an earlier direct call. The MaxValue setter marks which background slots are usable by
 * swapping their sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bar : MonoBehaviour
{
    public Type type;
    [SerializeField]
    protected int fill;
    [SerializeField]
    protected int maxValue;

    /// <summary>
    /// Divisor for the Tiled and Fill modes: with total 10 and fill 3, the fill amount is 0.3 and a
    /// tiled width of 200 becomes 60.
    /// </summary>
    public int total = 10;

    public GameObject[] childsBgs;

    public Image onTiles;

    public virtual int Fill
    {
        get
        {
            return fill;
        }

        set
        {
            fill = value;

            switch (type)
            {
                case Type.LayoutGroup: {
                    for (int i = 0; i < childsBgs.Length; i++)
                    {
                        // Child i stays active only while i < fill, so fill 3 shows children 0, 1
                        // and 2.
                        childsBgs[i].SetActive(i < fill);
                    }
                } break;

                case Type.Tiled:
                    {
                        Vector2 tempSize = originSize;
                        tempSize.x = originSize.x * fill / total;
                        onTiles.rectTransform.sizeDelta = tempSize;
                    }
                    break;

                case Type.Fill:
                    {
                        onTiles.fillAmount = (float)fill / total;
                    } break;
            }
        }
    }

    public Sprite availableSprite;
    public Sprite unavailableSprite;

    /// <summary>
    /// Built in Initialize only when unavailableSprite is set, which is why the MaxValue setter
    /// checks the same field.
    /// </summary>
    private Image[] backgrounds;

    private Vector2 originSize;
    private Rect originRect;

    virtual public int MaxValue
    {
        get
        {
            return maxValue;
        }

        set  
        {
            maxValue = value;

            if (unavailableSprite != null)
            {
                for (int i = 0; i < maxValue; i++)
                {
                    backgrounds[i].sprite = availableSprite;
                }

                for (int i = maxValue; i < backgrounds.Length; i++)
                {
                    backgrounds[i].sprite = unavailableSprite;
                }
            }
        }
    }

    protected bool initialized;

    void Awake()
    {
        Initialize();
    }

    virtual public void Initialize()
    {
        if (!initialized)
        {
            if (type == Type.Tiled)
            {
                // This is read before Fill = 0 below, because that first set shrinks the tiled
                // width to zero and reading it afterwards would lose the full width.
                originSize = onTiles.rectTransform.sizeDelta;
            }

            Fill = 0;

            if (unavailableSprite != null)
            {
                backgrounds = new Image[childsBgs.Length];

                for (int i = 0; i < childsBgs.Length; i++)
                {
                    // Uses the first Image found under each child's parent, including inactive
                    // ones, as that slot's background.
                    backgrounds[i] = childsBgs[i].transform.parent.GetComponentInChildren<Image>(true);
                }
            }

            MaxValue = childsBgs.Length;
            initialized = true;
        }
    }

    void Update()
    {
    }

    public enum Type
    {
        LayoutGroup,
        Tiled,
        Fill
    }
}
