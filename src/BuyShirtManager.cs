/*
 * Slides the shirt-purchase panel in and out by tweening its local position with Go. After the
 * hide tween completes, the panel is deactivated and the end-game screen is shown, so the end game
 * appears only once the panel has left.
 */
using UnityEngine;

public class BuyShirtManager : MonoBehaviour
{
    private Vector3 m_vPosBuyShirtFinised = new Vector3( 0f, -21f, 0f );
    private Vector3 m_vPosBuyShirtInit = new Vector3( 0f, -210f, 0f );

    public GameObject m_oBuyShirt;

    public void Show()
    {
        m_oBuyShirt.SetActive( true );
        float fSpeed = 0.3f;
        // The ease is set on the shared default before the tween is built, so the tween picks it
        // up.
        Go.defaultEaseType = GoEaseType.BackOut;
        
        Go.addTween(new GoTween( m_oBuyShirt.transform, fSpeed, new GoTweenConfig().localPosition( m_vPosBuyShirtFinised, false ) ) );
    }

    public void Hide()
    {
        float fSpeed = 0.3f;
        Go.defaultEaseType = GoEaseType.BackIn;

        Go.addTween(new GoTween( m_oBuyShirt.transform, fSpeed, new GoTweenConfig().localPosition( m_vPosBuyShirtInit, false ),
        c => { m_oBuyShirt.SetActive( false ); Manager.Instance.EndGameManager.ShowEndGame(); } ) );
    }

    private void Buy()
    {
        print("Compro!");
    }

    private void Pull()
    {
        Hide();
    }
}
