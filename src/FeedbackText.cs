/*
 * Pops the current score up as floating text. Launch reads the score from Manager, places the text
 * and animates it upward with scale and rotation, then fades it out and deactivates it. Devices
 * flagged as slow get a simpler scale-and-rise version that a timed Kill removes. The object
 * starts inactive and can be launched again after it hides.
 */
using UnityEngine;

public class FeedbackText : MonoBehaviour
{
    private float m_fDistance = 30.0f;
    private float m_fIntensity;
    private Vector3 m_vEndPosition;
    private float m_fCurrentTime;
    private int m_iCurrentValue;

    // Outline
    protected HighlightableObject m_oHighlightableObject;
    private OccluderObject m_oOccluder;

    // Text
    private tk2dTextMesh m_oTextMesh;
    private Color m_cColorOut;
    private Color m_cColorIn;
    private Color m_cColor2Out;
    private Color m_cColor2In;

    //--------------------------------------------------------------------------
    private void Awake()
    {
        m_oTextMesh = GetComponent< tk2dTextMesh>();

        // Adds the outline component at runtime and turns on its occluder; Launch later calls
        // Occluse on the OccluderObject fetched here.
        m_oHighlightableObject = gameObject.AddComponent< HighlightableObject>();
        m_oHighlightableObject.OccluderOn();
        m_oOccluder = gameObject.GetComponent<OccluderObject>();

        // Opaque and transparent copies of both text colours, so the fade changes only alpha and
        // Launch can restore the originals.
        Color cColor = m_oTextMesh.color;
        m_cColorOut = new Color( cColor.r, cColor.g, cColor.b, 0.0f);
        m_cColorIn = new Color( cColor.r, cColor.g, cColor.b, 1.0f);
        cColor = m_oTextMesh.color2;
        m_cColor2Out = new Color( cColor.r, cColor.g, cColor.b, 0.0f);
        m_cColor2In = new Color( cColor.r, cColor.g, cColor.b, 1.0f);

        Kill();
    }

    //--------------------------------------------------------------------------
    private void Start () 
    {
    }

    //--------------------------------------------------------------------------
    public void Launch( Vector3 _vPosition, DEFS.DIRECTION _eDirection)
    {
        // HideText left both colours transparent, so they are made opaque again first.
        m_oTextMesh.color = m_cColorIn;
        m_oTextMesh.color2 = m_cColor2In;

        m_iCurrentValue = Singleton<Manager>.Instance.GetScore();

        // Score intensity effect
        m_fIntensity = 1 + ( m_iCurrentValue / 2500);

        // Text score update
        m_oTextMesh.text = Helpers.ProcessIntValue( m_iCurrentValue);

        // Active object
        gameObject.SetActive( true);

        // Position
        Vector3 vPosition = new Vector3( _vPosition.x, _vPosition.y, transform.localPosition.z);
        transform.localPosition = vPosition;

        // End position
        m_vEndPosition = new Vector3( vPosition.x, vPosition.y + m_fDistance, vPosition.z);

        m_oOccluder.Occluse();

        if ( !DataCache.SLOW_DEVICE)
        {
            ShowText( _eDirection);
        }
		else
		{
			ShowTextSlow();
		}
    }

    //--------------------------------------------------------------------------
    public void Kill()
    {
        gameObject.SetActive( false);
    }

    //--------------------------------------------------------------------------
    public void ShowTextSlow()
    {
        float fTimeAnima = 0.3f;
        Go.defaultEaseType = GoEaseType.BackOut;

        transform.localScale = new Vector3( 0, 0, 1.0f);
        Go.addTween( new GoTween( transform, fTimeAnima, new GoTweenConfig().scale( new Vector3( 1.0f, 1.0f, 1.0f))));
        Go.addTween( new GoTween( transform, fTimeAnima, new GoTweenConfig().localPosition( m_vEndPosition)));

        // The slow path has no completion callback; Kill runs 0.75 s after launch, once the 0.3 s
        // tweens have ended.
        Invoke( "Kill", fTimeAnima * 2.5f);
    }

    //--------------------------------------------------------------------------
    public void ShowText( DEFS.DIRECTION _eDirection)
    {
        float fTimeAnima = 0.3f;
        Go.defaultEaseType = GoEaseType.BackOut;

        transform.localScale = new Vector3( 0, 0, 1.0f);
        // Grows from 0 to the score-based size in 0.3 s; completion starts HideText.
        Go.addTween( new GoTween( transform, fTimeAnima, new GoTweenConfig().scale( new Vector3( m_fIntensity, m_fIntensity, m_fIntensity)), c => {HideText();}));

        Go.defaultEaseType = GoEaseType.ElasticOut;
        // Starts tilted 50 degrees, negative for LEFT, and springs upright over 0.9 s while rising
        // linearly over 0.6 s.
        transform.eulerAngles = new Vector3( 0, 0, ( _eDirection == DEFS.DIRECTION.LEFT) ? -50.0f : 50.0f);
        Go.addTween( new GoTween( transform, fTimeAnima * 3.0f, new GoTweenConfig().rotation( new Vector3( 0, 0, 0))));

        Go.defaultEaseType = GoEaseType.Linear;
        Go.addTween( new GoTween( transform, fTimeAnima * 2.0f, new GoTweenConfig().localPosition( m_vEndPosition)));
    }

    //--------------------------------------------------------------------------
    public void HideText()
    {
        float fTimeAnima = 0.3f;
        Go.defaultEaseType = GoEaseType.Linear;

        // Color
        Go.addTween( new GoTween( m_oTextMesh, fTimeAnima, new GoTweenConfig().colorProp( "color", m_cColorOut)));
        Go.addTween( new GoTween( transform, fTimeAnima, new GoTweenConfig().scale( new Vector3( 1.0f, 1.0f, 1.0f))));
        Go.addTween( new GoTween( m_oTextMesh, fTimeAnima, new GoTweenConfig().colorProp( "color2", m_cColor2Out), c => {Kill();}));
    }
}
