/*
 * Enlarges every quad of this object's mesh about its own centre at start-up, treating each run of
 * four vertices as one quad.
 */
using UnityEngine;

public class ExtrudeMesh : MonoBehaviour
{
    public float m_fScale = 0.01f;

    //--------------------------------------------------------------------------
    private void Start()
    {
        // MeshFilter.mesh gives this renderer its own mesh instance, so the shared mesh asset is
        // left unchanged.
        Mesh mesh = GetComponent< MeshFilter>().mesh;
        Vector3[] vertices = mesh.vertices;

        // The vertex count must be a multiple of four, since each pass reads four vertices.
        for ( int iIndex = 0; iIndex < vertices.Length; iIndex += 4)
        {
            Vector3 vFirst = vertices[ iIndex];
            Vector3 vSecond = vertices[ iIndex + 1];
            Vector3 vThird = vertices[ iIndex + 2];
            Vector3 vFourth = vertices[ iIndex + 3];

            // Get Local Center
            Vector3 vLocalCenter = new Vector3( 0, 0, 0);

            vLocalCenter.x = ( ( vFirst.x + vSecond.x + vThird.x + vFourth.x) * 0.25f);
            vLocalCenter.y = ( ( vFirst.y + vSecond.y + vThird.y + vFourth.y) * 0.25f);
            vLocalCenter.z = ( ( vFirst.z + vSecond.z + vThird.z + vFourth.z) * 0.25f);

            Vector3 vFirstLocal = ( vFirst - vLocalCenter);
            Vector3 vSecondLocal = ( vSecond - vLocalCenter);
            Vector3 vThirdLocal = ( vThird - vLocalCenter);
            Vector3 vFourthLocal = ( vFourth - vLocalCenter);

            // Scale Local
            vertices[ iIndex]     = vFirst + ( vFirstLocal * m_fScale);
            vertices[ iIndex + 1] = vSecond + ( vSecondLocal * m_fScale);
            vertices[ iIndex + 2] = vThird + ( vThirdLocal * m_fScale);
            vertices[ iIndex + 3] = vFourth + ( vFourthLocal * m_fScale);
        }

        // The vertices getter returns a copy, so the edited array must be assigned back.
        mesh.vertices = vertices;
    }
}
