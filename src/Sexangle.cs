/*
 * Builds a flat textured shape from a centre point and five outer points, each placed along a
 * fixed direction at edgeLength times its entry in edgeRateArr. The constructor computes vertices
 * and UVs first, and CreateSexangle then copies them into a mesh of five triangles that all share
 * the centre, so both arrays must be filled before the mesh is built. Destroy removes the created
 * GameObject.
 */
using UnityEngine;

public class Sexangle {

    public GameObject sexangle;

    public Texture2D texSexangle;
    public float edgeLength = 62;

    /// <summary>
    /// Needs at least five entries, one per outer point; the constructor replaces this default
    /// array with the caller's.
    /// </summary>
    public float[] edgeRateArr = new float[5];

    public Vector3[] vertexDataArr = new Vector3[6];
    public Vector2[] uvDataArr = new Vector2[6];


    public Sexangle( Transform parent , Vector3 offset , Texture2D texSexangle , float[] edgeRateArr)
    {
        this.texSexangle = texSexangle;

        // The caller's array is stored by reference, so later changes to it affect only vertices
        // or UVs computed after that point.
        this.edgeRateArr = edgeRateArr;

        CreateVertexData();
        CreateUVData();

        CreateSexangle(parent, offset);
    }



    public void CreateSexangle(Transform parent, Vector3 offset)
    {
        // create game object
        sexangle = new GameObject("Sexangle");
        sexangle.transform.parent = parent;
        sexangle.transform.localPosition = offset;
        sexangle.transform.localScale = Vector3.one;

        // The GUI layer places the shape among the interface objects.
        sexangle.layer = LayerMaskDefine.GUI;

        // create mesh filter
        MeshFilter mesh_filter = sexangle.AddComponent(typeof(MeshFilter)) as MeshFilter;

        // Reading mesh on a new MeshFilter gives it a fresh mesh instance to fill.
        Mesh mesh = mesh_filter.mesh;

        // Each triangle gets its own three vertices, 15 in all, with matching UVs in the same
        // order below. Vertices are assigned before triangles because Unity rejects indices beyond
        // the current vertex count.
        mesh.vertices = new Vector3[]{
             vertexDataArr[1],vertexDataArr[0],vertexDataArr[2],
             vertexDataArr[2],vertexDataArr[0],vertexDataArr[3],
             vertexDataArr[3],vertexDataArr[0],vertexDataArr[4],
             vertexDataArr[0],vertexDataArr[5],vertexDataArr[4],
             vertexDataArr[1],vertexDataArr[5],vertexDataArr[0],      
        };
        
        mesh.uv = new Vector2[]{
             uvDataArr[1],uvDataArr[0],uvDataArr[2],
             uvDataArr[2],uvDataArr[0],uvDataArr[3],
             uvDataArr[3],uvDataArr[0],uvDataArr[4],
             uvDataArr[0],uvDataArr[5],uvDataArr[4],
             uvDataArr[1],uvDataArr[5],uvDataArr[0],      
        };

        mesh.triangles = new int[]{
            0,1,2,
            3,4,5,
            6,7,8,
            9,10,11,
            12,13,14,
        };

        // create mesh renderer
        
        MeshRenderer mesh_renderer = sexangle.AddComponent(typeof(MeshRenderer)) as MeshRenderer;

        // Each shape gets its own material using the passed texture.
        Material mat = new Material(Shader.Find("Sprite/Vertex Colored, Fast"));
        mat.mainTexture = texSexangle;
        mesh_renderer.sharedMaterial = mat;
    }

    public void CreateVertexData()
    {
        float tempX = 0;
        float tempY = 0;

        vertexDataArr[0] = new Vector3(0, 0, 0);

        // Rate 1 puts this point straight above the centre at edgeLength, at (0, 62, 0) by
        // default; rate 0 collapses it onto the centre.
        vertexDataArr[1] = new Vector3(0, edgeLength * edgeRateArr[0], 0);

        tempX = -edgeRateArr[1] * edgeLength * Mathf.Cos(0.31415927f);
        tempY = edgeRateArr[1] * edgeLength * Mathf.Sin(0.31415927f);
        vertexDataArr[2] = new Vector3(tempX, tempY, 0);

        tempX = -edgeRateArr[2] * edgeLength * Mathf.Cos(0.94247776f);
        tempY = -edgeRateArr[2] * edgeLength * Mathf.Sin(0.94247776f);
        vertexDataArr[3] = new Vector3(tempX, tempY, 0);

        tempX = edgeRateArr[3] * edgeLength * Mathf.Cos(0.94247776f);
        tempY = -edgeRateArr[3] * edgeLength * Mathf.Sin(0.94247776f);
        vertexDataArr[4] = new Vector3(tempX, tempY, 0);

        tempX = edgeRateArr[4] * edgeLength * Mathf.Cos(0.31415927f);
        tempY = edgeRateArr[4] * edgeLength * Mathf.Sin(0.31415927f);
        vertexDataArr[5] = new Vector3(tempX, tempY, 0);
    }

    public  void CreateUVData()
    {
        float tempX = 0;
        float tempY = 0;

        // The centre's UV sits at x 0.5 and at a fixed fraction of the height, so rate 0 points
        // map onto the centre of the texture.
        uvDataArr[0] = new Vector2(0.5f,Mathf.Cos(0.62831855f)/(Mathf.Cos(0.62831855f)+1));

        // With rate 1 this evaluates to (0.5, 1), the top edge of the texture, matching the vertex
        // at full length.
        uvDataArr[1] = new Vector2(0.5f,Mathf.Cos(0.62831855f)/(Mathf.Cos(0.62831855f)+1) + edgeRateArr[0]/(1+Mathf.Cos(0.62831855f)));

        tempX = 0.5f - 0.5f * edgeRateArr[1];
        tempY = (Mathf.Sin(0.31415927f) * edgeRateArr[1] + Mathf.Cos(0.62831855f)) / (1 + Mathf.Cos(0.62831855f));
        uvDataArr[2] = new Vector2(tempX, tempY);

        tempX = 0.5f - Mathf.Sin(0.62831855f) * edgeRateArr[2] / (2*Mathf.Sin(1.2566371f));
        tempY = Mathf.Cos(0.62831855f)*(1 - edgeRateArr[2])/(1 + Mathf.Cos(0.62831855f));
        uvDataArr[3] = new Vector2(tempX, tempY);

        tempX = 0.5f + Mathf.Sin(0.62831855f) * edgeRateArr[3] / (2*Mathf.Sin(1.2566371f));
        tempY = Mathf.Cos(0.62831855f)*(1 - edgeRateArr[3])/(1 + Mathf.Cos(0.62831855f));
        uvDataArr[4] = new Vector2(tempX, tempY);

        tempX = 0.5f + 0.5f * edgeRateArr[4] ;
        tempY = (Mathf.Sin(0.31415927f) * edgeRateArr[4] + Mathf.Cos(0.62831855f)) / (1 + Mathf.Cos(0.62831855f));
        uvDataArr[5] = new Vector2(tempX, tempY);
    }

    public void  Destroy()
    {
        // Clearing the field after destroying makes a second call do nothing.
        if(sexangle!=null)
        {
            Object.Destroy(sexangle);
            sexangle = null;
        }
    }

} 
