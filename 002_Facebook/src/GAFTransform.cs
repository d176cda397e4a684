/*
 * Draws one GAF animation element as a textured quad. Init builds a mesh sized from the element's
 * pixel size and pivot, with UVs cut from the atlas texture. UpdateTransform then places the
 * object from the state's translation and depth, and applies the state's 2×2 matrix to the quad's
 * stored vertices. It skips any part whose values match the current state.
 */
using UnityEngine;

/// <summary>
/// Represents transform element with image on GAF animation.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("")]
public class GAFTransform : GAFAnimationBehaviour
{
    /// <summary>
    /// Untransformed quad corners from Init. UpdateTransform always starts from these, so matrices
    /// never compound.
    /// </summary>
    protected Vector3[] m_Vertices = new Vector3[4];

    /// <summary>
    /// Initializes element
    /// </summary>
    public override void Init()
    {
        base.Init();
        MeshFilter mesh = GetComponent<MeshFilter>();
        if (mesh == null) 
        {
            mesh = gameObject.AddComponent<MeshFilter>();
        }
        string elementName = gameObject.name.Split('_')[0];
        float newPixelsPerUnit = element.Scale * movieClip.settings.pixelsPerUnit; //Scale fix;
        // Offsets the corners so the pivot sits at the origin. Example: pixelsPerUnit 100, Scale
        // 1, pivot (50, 20) and size 100×40 give x from -0.5 to 0.5 and y from -0.2 to 0.2.
        float halfWidth = element.PivotX / newPixelsPerUnit;
        float halfHeight = element.PivotY / newPixelsPerUnit;
        float width = element.Width / newPixelsPerUnit;
        float height = element.Height / newPixelsPerUnit;
        m_Vertices[0] = new Vector3(-halfWidth, halfHeight - height, 0);
        m_Vertices[1] = new Vector3(-halfWidth, halfHeight, 0);
        m_Vertices[2] = new Vector3(-halfWidth + width, halfHeight, 0);
        m_Vertices[3] = new Vector3(-halfWidth + width, halfHeight - height, 0);
        //texture offset fix
        Texture2D texture = atlas.GetTexture(movieClip.settings.csf);
        // Atlas coordinates are scaled by csf and divided by the texture size; y is flipped
        // because atlas rows count from the top. Example: a 512-pixel texture, csf 1, X 64, Y 0
        // and size 128×128 give u from 0.125 to 0.375 and v from 0.75 to 1.
        float x1 = (element.X * movieClip.settings.csf / texture.width);
        float x2 = ((element.X + element.Width) * movieClip.settings.csf / texture.width);
        float y1 = (texture.height - element.Y * movieClip.settings.csf - element.Height * movieClip.settings.csf) / texture.height;
        float y2 = (texture.height - element.Y * movieClip.settings.csf) / texture.height;
        Vector2[] uv = new Vector2[4];
        uv[0] = new Vector2(x1, y1);
        uv[1] = new Vector2(x1, y2);
        uv[2] = new Vector2(x2, y2);
        uv[3] = new Vector2(x2, y1);

        Vector3[] normals = new Vector3[4];
        normals[0] = new Vector3(0, 0, -1);
        normals[1] = new Vector3(0, 0, -1);
        normals[2] = new Vector3(0, 0, -1);
        normals[3] = new Vector3(0, 0, -1);
         
        int[] tri = new int[6];
        // Two triangles, 2-0-1 and 3-0-2, cover the quad, whose corners are ordered bottom-left,
        // top-left, top-right, bottom-right.
        tri[0] = 2;
        tri[1] = 0;
        tri[2] = 1;
        tri[3] = 3;
        tri[4] = 0;
        tri[5] = 2;
        Mesh newMesh = new Mesh();
        newMesh.name = "Element_" + elementName;
        newMesh.vertices = m_Vertices;
        newMesh.uv = uv;
        newMesh.triangles = tri;
        newMesh.normals = normals;
        newMesh.RecalculateBounds();
        newMesh.RecalculateNormals();
        mesh.mesh = newMesh;
    }

    /// <summary>
    /// Updates state transform
    /// </summary>
    /// <params name="State">State object</params>
    public virtual void UpdateTransform(GAFState _State, bool _Force = false)
    {
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        if (_Force || 
            currentState.Tx != _State.Tx || 
            currentState.Ty != _State.Ty || 
            currentState.ZOrder != _State.ZOrder)
        {
            float newPixelsPerUnit = movieClip.settings.pixelsPerUnit / movieClip.settings.scale; // Scale fix
            // Y and depth are negated: a positive Ty moves the element down, and a higher ZOrder
            // puts it at a smaller z.
            transform.localPosition =
                new Vector3(
                    _State.Tx / newPixelsPerUnit,
                    -_State.Ty / newPixelsPerUnit,
                    -_State.ZOrder / newPixelsPerUnit);
        }
        if (_Force || 
            currentState.A != _State.A || 
            currentState.B != _State.B || 
            currentState.C != _State.C || 
            currentState.D != _State.D)

        {
            Matrix4x4 matrix = Matrix4x4.identity;
            matrix[0, 0] = _State.A;
            // The off-diagonal terms are negated to match the flipped y axis.
            matrix[0, 1] = -_State.C;
            matrix[1, 0] = -_State.B;
            matrix[1, 1] = _State.D;
            Vector3[] transformedVertices = new Vector3[m_Vertices.Length];
            for (int i = 0; i < transformedVertices.Length; i++) 
            {
                transformedVertices[i] = matrix * m_Vertices[i];
            }
            MeshFilter mesh = GetComponent<MeshFilter>();
            // Writes into the mesh that Init assigned to this object.
            mesh.sharedMesh.vertices = transformedVertices;
            mesh.sharedMesh.RecalculateBounds();
        }
        // Records the state so the next call compares against it.
        setCurrentState(_State);
    }
}
