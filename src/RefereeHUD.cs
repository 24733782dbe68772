/*
 * Slides the sprite in with a spin, holds it, then slides it back; Launch starts one cycle and is
 * ignored until that cycle ends. On slow devices the tweens are skipped and the sprite jumps
 * straight to each end position.
 */
using UnityEngine;

public class RefereeHUD : MonoBehaviour {
    /// <summary>
    /// True from Launch until the sprite is back at the start position.
    /// </summary>
    bool m_bIsCurrentAnimation = false;
    float m_fTimeStopAnimation = 1F, m_fTimeAnimationShow = 0.6F, m_fTimeAnimationHide = 0.3F;
    Vector3 m_vPositionStart, m_vPositionFinished;
    protected Transform m_tTransform;
    protected HighlightableObject m_oHighlightableObject;
    tk2dSprite m_oSprite;
    public tk2dSprite Sprite { get { return m_oSprite; } }

    void Awake() {
        m_oHighlightableObject = gameObject.AddComponent<HighlightableObject>();
        m_oHighlightableObject.OccluderOn();
        m_oSprite = gameObject.GetComponent<tk2dSprite>();
    }

    void Start() {
        m_tTransform = transform;
        // The two end positions differ only in x, 35 and -30, and keep y and z from the scene, so
        // Launch must come after Start.
        m_vPositionStart = new Vector3(35f, m_tTransform.localPosition.y, m_tTransform.localPosition.z);
        m_vPositionFinished = new Vector3(-30f, m_tTransform.localPosition.y, m_tTransform.localPosition.z);
    }

    public void Launch() {
        if (m_bIsCurrentAnimation) { return; }
        m_bIsCurrentAnimation = true;
        if (!DataCache.SLOW_DEVICE) {
            Show();
        } else {
            ShowSlow();
        }
    }

    //Animaciones
    void Show() {
        Go.defaultEaseType = GoEaseType.BackOut;
        // The slide takes half of m_fTimeAnimationShow, 0.3 s, while the rotation from 110 degrees
        // runs 0.6 s; the hold starts only once the rotation ends.
        Go.addTween(new GoTween(m_tTransform, m_fTimeAnimationShow / 2F, new GoTweenConfig().localPosition(m_vPositionFinished)));

        Go.defaultEaseType = GoEaseType.ElasticOut;
        m_tTransform.eulerAngles = new Vector3(0, 0, 110f);
        Go.addTween(new GoTween(m_tTransform, m_fTimeAnimationShow, new GoTweenConfig().rotation(new Vector3(0, 0, 0f))
            , c =>
                {
                    Run();
                }));
    }
    void Hide() {
        Go.defaultEaseType = GoEaseType.BackIn;
        Go.addTween(new GoTween(m_tTransform, m_fTimeAnimationHide, new GoTweenConfig().localPosition(m_vPositionStart),
            c => {
                m_bIsCurrentAnimation = false;
            }));
    }
    void ShowSlow() {
        m_tTransform.localPosition = m_vPositionFinished;
        Run();
    }

    void Run() {
        // Invoke finds HideAnimation by name and calls it after 1 s.
        Invoke("HideAnimation", m_fTimeStopAnimation);
    }

    void HideAnimation() {
        if (!DataCache.SLOW_DEVICE) {
            Hide();
        } else {
            m_tTransform.localPosition = m_vPositionStart;
            m_bIsCurrentAnimation = false;
        }
    }

}
