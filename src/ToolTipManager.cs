/*
 * Shows a tip panel that slides in and out with tweens and holds one of seven short gameplay
 * hints. The hints are in Spanish when the system language is Spanish and in English otherwise.
 * Initialize must run first, because it caches the text mesh and computes the hidden position that
 * Hide tweens back to. After that, ChangeToolTip picks a hint, and Show and Hide move the panel
 * between the hidden and shown positions.
 */
using UnityEngine;
using System;

public class ToolTipManager : MonoBehaviour
{
    public GameObject m_oGameObjectMessage;
    public GameObject m_oToolTip;

    private tk2dTextMesh m_oMessage;

    /// <summary>
    /// Hidden position, set in Initialize from the screen's bottom bound plus 50. It stays zero
    /// until Initialize runs.
    /// </summary>
    private Vector3 m_vPosToolTipInit;
    private Vector3 m_vPosToolTipFinised = new Vector3(0, 35, 0);

    private string[] m_sTexts = new string[7];
    
    public void Initialize(){
        m_vPosToolTipInit = new Vector3(0, -Manager.Instance.ScreenBoundsBottom+50, 0);
        m_oMessage = m_oGameObjectMessage.GetComponent<tk2dTextMesh>();
        
        if(Application.systemLanguage == SystemLanguage.Spanish){
            m_sTexts[0] = "Si tu campo está deteriorado tu puntuación será inferior.";
            m_sTexts[1] = "¿Sabías que la seguridad en el campo evita que te asalten espectadores?";
            m_sTexts[2] = "Completar misiones te da muchas monedas.";
            m_sTexts[3] = "Comprar mejoras para conseguir más puntos.";
            m_sTexts[4] = "¿Sabías que mejorando las gradas obtienes más puntos?";
            m_sTexts[5] = "¿Sabías que mejorando a tus fans obtienes más puntos?";
            m_sTexts[6] = "¿Sabías que mejorando el campo obtienes más puntos?";            
        }else{
            m_sTexts[0] = "Your score will be lower if you don't take care of field";
            m_sTexts[1] = "Field security protects your from crazy fans.";            
            m_sTexts[2] = "Complete missions grant you more coins.";   
            m_sTexts[3] = "Get improvements to achieve more points.";   
            m_sTexts[4] = "Improve your bleachers to obtain more score points.";   
            m_sTexts[5] = "Improve your supporters to obtain more score points."; 
            m_sTexts[6] = "Improve your field to obtain more score points.";           
        }
    }
    
    public void ChangeToolTip(){
        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to 6
        // and each of the seven hints can appear.
        m_oMessage.text = m_sTexts[UnityEngine.Random.Range(0, m_sTexts.Length)];
    }
    
    public void Show(){
        // The panel is activated before its tween starts so the slide in is visible. Hide
        // deactivates it only in the callback after its own tween completes.
        m_oToolTip.SetActive(true);
        float oDurationTween = 0.3f;
        // defaultEaseType is a static setting of the tween library, so it stays set for tweens
        // created later elsewhere. Show and Hide each set it just before building their tween.
        Go.defaultEaseType = GoEaseType.BackOut;
        Go.addTween(new GoTween(m_oToolTip.transform, oDurationTween, new GoTweenConfig().localPosition(m_vPosToolTipFinised, false), null));
    }
    
    public void Hide(){
        float oDurationTween = 0.3f;
        Go.defaultEaseType = GoEaseType.BackIn;
        Go.addTween(new GoTween(m_oToolTip.transform, oDurationTween, new GoTweenConfig().localPosition(m_vPosToolTipInit, false), delegate(AbstractGoTween oTween){
            m_oToolTip.SetActive(false);
        }));
        
    }
}
