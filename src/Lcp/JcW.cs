/*
 * A plain data holder for a link: three properties that write straight to private fields with no
 * checks, plus a public LinkText field.
 */
using BmV;

namespace Lcp;

public class JcW
{
    private bool m_custom;
    private ImageAsset m_allowableDragOperations;
    private ImageAsset m_dropEffect;
    public string LinkText;
    private bool m_isStart;

    public bool Custom
    {
        get => m_custom;
        set
        {
            m_custom = value;
        }
    }

    public ImageAsset AllowableDragOperations
    {
        get => m_allowableDragOperations;
        set
        {
            m_allowableDragOperations = value;
        }
    }

    public ImageAsset DropEffect
    {
        get => m_dropEffect;
        set
        {
            m_dropEffect = value;
        }
    }

    /// <summary>
    /// The constructor leaves m_isStart unset, so IsStart starts false.
    /// </summary>
    public bool IsStart
    {
        get => m_isStart;
        set
        {
            m_isStart = value;
        }
    }

    public JcW()
    {
        // LinkText starts as an empty string, not null.
        LinkText = "";
    }

}
