/*
 * Sets a score post's look for a level from 0 to 5: its sprite and the colour of three score
 * texts. At level 5 it also shows a TV with a bobbing, tilting face. The face cycles between happy
 * sprites and switches to an unhappy one for a while when BadFace is called. LevelUp and
 * Initialize apply the level. The face methods rely on level 5 having been applied once, because
 * the face sprite and tweens are created there.
 */
using UnityEngine;

public class ScorePostManager : MonoBehaviour {
    /// <summary>
    /// Indexed by the level after Initialize clamps it to 5; the last two entries match, so levels
    /// 4 and 5 share a sprite.
    /// </summary>
    string[] m_sSpriteScorePost = { "ScorePost", "ScorePostB", "ScorePostC", "ScorePostD", "ScorePostE", "ScorePostE" };
    string[] m_sGoodFaces = new string[2] { "ScorePostETVFaceD", "ScorePostETVFaceE" }, m_sBadFaces = new string[3] { "ScorePostETVFaceA", "ScorePostETVFaceC", "ScorePostETVFaceB" };
    public GameObject m_oTV, m_oFace;
    public tk2dSprite m_oScorePost;
    public tk2dTextMesh m_oScoreText01, m_oScoreText02, m_oScoreText03;
    tk2dSprite m_SpriteFace;
    GoTween m_oMoveUp, m_oMoveRotation;
    int m_iLevel = 0;

    /// <summary>
    /// The setter does not clamp and changes nothing on screen until Initialize runs.
    /// </summary>
    public int Level { set { m_iLevel = value; } get { return m_iLevel; } }

    public void LevelUp() {
        m_iLevel++;
        Initialize();
    }

    public void GoodFace() {
        // GetRandom0_1 yields 0 or 1, one index into the two happy faces; the method then
        // reschedules itself, so once started the face changes every 4 s.
        m_SpriteFace.SetSprite(m_sGoodFaces[RandomClass.GetRandom0_1()]);
        Invoke("GoodFace", 4F);
    }
    public void BadFace() {
        // Below level 5 nothing happens. Cancelling the pending GoodFace keeps a single cycle: the
        // unhappy face, indexed 0 to 2 by GetRandom0_2, stays 2 s, then GoodFace restarts the 4 s
        // rhythm.
        if (m_iLevel != 5) { return; }
        CancelInvoke("GoodFace");
        m_SpriteFace.SetSprite(m_sBadFaces[RandomClass.GetRandom0_2()]);
        Invoke("GoodFace", 2F);
    }
    public void UpdateFpsAnimationsWithSlowMotion() {
        // Both tweens stay null until level 5 has been applied, hence the checks.
        if (m_oMoveUp != null) { m_oMoveUp.timeScale = DataCache.SLOW_MOTION; }
        if (m_oMoveRotation != null) { m_oMoveRotation.timeScale = DataCache.SLOW_MOTION; }
    }

    public void Initialize() {
        // Clamping keeps the index within the six sprite names.
        if (m_iLevel > 5) { m_iLevel = 5; }
        m_oScorePost.SetSprite(m_sSpriteScorePost[m_iLevel]);
        switch (m_iLevel) {
            case 1:
            case 2:
            case 3:
                m_oScoreText01.color = new Color32(171, 185, 122, 255);
                m_oScoreText01.color2 = new Color32(171, 185, 122, 255);
                m_oScoreText02.color = new Color32(171, 185, 122, 255);
                m_oScoreText02.color2 = new Color32(171, 185, 122, 255);
                m_oScoreText03.color = new Color32(171, 185, 122, 255);
                m_oScoreText03.color2 = new Color32(171, 185, 122, 255);
                break;
            case 4:
                m_oScoreText01.color = new Color32(0, 126, 160, 255);
                m_oScoreText01.color2 = new Color32(0, 126, 160, 255);
                m_oScoreText02.color = new Color32(0, 126, 160, 255);
                m_oScoreText02.color2 = new Color32(0, 126, 160, 255);
                m_oScoreText03.color = new Color32(0, 126, 160, 255);
                m_oScoreText03.color2 = new Color32(0, 126, 160, 255);
                break;
            case 5:
                m_oScoreText01.color = new Color32(0, 126, 160, 255);
                m_oScoreText01.color2 = new Color32(0, 126, 160, 255);
                m_oScoreText02.color = new Color32(0, 126, 160, 255);
                m_oScoreText02.color2 = new Color32(0, 126, 160, 255);
                m_oScoreText03.color = new Color32(0, 126, 160, 255);
                m_oScoreText03.color2 = new Color32(0, 126, 160, 255);
                m_SpriteFace = m_oFace.GetComponent<tk2dSprite>();
                m_oTV.SetActive(true);
                m_oFace.SetActive(true);
                // The two endless ping-pong tweens and the GoodFace cycle start once; a later pass
                // through level 5 keeps them.
                if (m_oMoveUp != null) { break; }
                // An iteration count of -1 with PingPong makes each tween run back and forth
                // without end.
                m_oMoveUp = new GoTween(m_oFace.transform, 1.5F, new GoTweenConfig()
                    .localPosition(new Vector3(0, 4f, 0), true)
                    .setIterations(-1, GoLoopType.PingPong));
                m_oMoveRotation = new GoTween(m_oFace.transform, 0.575F, new GoTweenConfig()
                   .rotation(new Vector3(0, 0, 2.5f)).setIterations(-1, GoLoopType.PingPong));
                Go.addTween(m_oMoveUp);
                Go.addTween(m_oMoveRotation);
                GoodFace();
                break;
            // Level 0 lands here, as would any value not handled above.
            default:
                m_oScoreText01.color = new Color32(105, 87, 70, 255);
                m_oScoreText01.color2 = new Color32(105, 87, 70, 255);
                m_oScoreText02.color = new Color32(105, 87, 70, 255);
                m_oScoreText02.color2 = new Color32(105, 87, 70, 255);
                m_oScoreText03.color = new Color32(105, 87, 70, 255);
                m_oScoreText03.color2 = new Color32(105, 87, 70, 255);
                break;
        }
    }
}
