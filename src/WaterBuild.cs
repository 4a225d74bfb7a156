/*
 * Keeps a 3×3 patch of 120-unit water tiles under the main camera by recycling the same tiles.
 * Each Update finds the camera's grid cell. For every cell crossed since the last frame, it moves
 * the trailing row or column 360 units to the leading side and reorders the array to match.
 * ChangeWater picks one of two sets of nine tiles by road type, and ProcessWaterMove scrolls the
 * water material's texture.
 */
using UnityEngine;

public class WaterBuild : MonoBehaviour {

    /// <summary>
    /// Holds two sets of nine tiles: entries 0 to 8 are the default and entries 9 to 17 are used
    /// for ROAD_HIGH, so 18 entries are needed if that road type occurs.
    /// </summary>
    public GameObject[] m_GridObjSerilizationArray;

    /// <summary>
    /// Laid out as index = row × 3 + column, where row 0 has the largest z and column 0 the
    /// smallest x; every move method keeps this layout.
    /// </summary>
    private GameObject[] m_GridArray = null;

    public Material m_WaterMat = null;

    /// <summary>
    /// The last camera cell. Both start at 0, so the tiles must start arranged around the origin
    /// cell, and a camera that starts far away triggers many moves on the first frame.
    /// </summary>
    private int m_x;
    private int m_z;
    private int GRID_SIZE = 120;
    // 纹理动画的滚动速度
    public float scrollSpeed = 0.5f;
    private static readonly int WaterNumber = 9;

	// Use this for initialization
	void Start ()
    {
        m_GridArray = new GameObject[WaterNumber];
        for (int i = 0; i < WaterNumber; i++)
            m_GridArray[i] = m_GridObjSerilizationArray[i];
	}

    public void ChangeWater()
    {
        // Only reassigns array entries and moves no tile; ROAD_WALL picks the same set as the
        // default branch.
        if (SceneBuilder.m_pIns.CurRoadType == RoadShapeType.ROAD_WALL)
        {
            for (int i = 0; i < WaterNumber; i++)
                m_GridArray[i] = m_GridObjSerilizationArray[i];
        }
        else if (SceneBuilder.m_pIns.CurRoadType == RoadShapeType.ROAD_HIGH)
        {
            for (int i = 0; i < WaterNumber; i++)
                m_GridArray[i] = m_GridObjSerilizationArray[i + WaterNumber];
        }
        else
        {
            for (int i = 0; i < WaterNumber; i++)
                m_GridArray[i] = m_GridObjSerilizationArray[i];
        }
    }

    void ProcessWaterMove()
    {
        // The offset grows by scrollSpeed per second of game time, 0.5 per second by default.
        float offset = Time.time * scrollSpeed;

        // 修改uv使用的offset
        m_WaterMat.mainTextureOffset = new Vector2(offset, 0);
    }
	// Update is called once per frame
	void Update ()
    {
        Vector3 camViewPos = Camera.main.transform.position;

        // Rounds to the nearest cell: truncate, push half a tile away from zero, then
        // integer-divide. For example, x = 59.9 gives 59, then 119, cell 0; x = 60.3 gives 60,
        // then 120, cell 1; x = -70 gives -130, cell -1.
        int curX = (int)camViewPos.x;
        int curZ = (int)camViewPos.z;
        if (curX >= 0)
            curX += GRID_SIZE / 2;
        else
            curX -= GRID_SIZE / 2;

        if (curZ >= 0)
            curZ += GRID_SIZE / 2;
        else
            curZ -= GRID_SIZE / 2;

        curX = curX / GRID_SIZE;
        curZ = curZ / GRID_SIZE;

        // Z steps run before X steps, one step per cell crossed, so a large jump moves the same
        // rows several times.
        if (curZ > m_z)
        {
            for (int i = 0; i < curZ - m_z; ++i)
            {
                Z_Move_Add_One();
            }
        }
        else if (curZ < m_z)
        {
            for (int i = 0; i < m_z - curZ; ++i)
            {
                Z_Move_Sub_One();
            }
        }

        if (curX > m_x)
        {
            for (int i = 0; i < curX - m_x; ++i)
            {
                X_Move_Add_One();
            }
        }
        else if (curX < m_x)
        {
            for (int i = 0; i < m_x - curX; ++i)
            {
                X_Move_Sub_One();
            }
        }

        // Stored after the moves, so the next frame compares against the cell the tiles now
        // surround.
        m_x = curX;
        m_z = curZ;
	}

    void SwapGameObject(ref GameObject objA, ref GameObject objB)
    {
        GameObject temp = objA;
        objA = objB;
        objB = temp;
    }
    

    //Z轴正方向 移动一格,数组位置不互换
    void Z_Move_Add_One()
    {

        // Row 2 (smallest z) jumps three tiles forward to sit ahead of row 0.
        m_GridArray[6].transform.position += new Vector3(0, 0, GRID_SIZE * 3);
        m_GridArray[7].transform.position += new Vector3(0, 0, GRID_SIZE * 3);
        m_GridArray[8].transform.position += new Vector3(0, 0, GRID_SIZE * 3);

        // These two swap passes make the moved row row 0, old row 0 row 1, and old row 1 row 2.
        SwapGameObject(ref m_GridArray[0], ref m_GridArray[6]);
        SwapGameObject(ref m_GridArray[1], ref m_GridArray[7]);
        SwapGameObject(ref m_GridArray[2], ref m_GridArray[8]);

        SwapGameObject(ref m_GridArray[6], ref m_GridArray[3]);
        SwapGameObject(ref m_GridArray[7], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[5]);
    }

    
    //Z轴负方向 移动一格
    void Z_Move_Sub_One()
    {
        // Row 0 (largest z) jumps three tiles back behind row 2; the swaps then make it row 2, and
        // old rows 1 and 2 become rows 0 and 1.
        m_GridArray[0].transform.position -= new Vector3(0, 0, GRID_SIZE * 3);
        m_GridArray[1].transform.position -= new Vector3(0, 0, GRID_SIZE * 3);
        m_GridArray[2].transform.position -= new Vector3(0, 0, GRID_SIZE * 3);

        SwapGameObject(ref m_GridArray[0], ref m_GridArray[3]);
        SwapGameObject(ref m_GridArray[1], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[2], ref m_GridArray[5]);

        SwapGameObject(ref m_GridArray[6], ref m_GridArray[3]);
        SwapGameObject(ref m_GridArray[7], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[5]);
    }

    ///////////////////////////////////////
    //X轴正方向 移动一格
    void X_Move_Add_One()
    {
        // Column 0 (smallest x) jumps three tiles to the right of column 2; the swaps then make it
        // column 2, and old columns 1 and 2 become columns 0 and 1.
        m_GridArray[0].transform.position += new Vector3(GRID_SIZE * 3, 0, 0);
        m_GridArray[3].transform.position += new Vector3(GRID_SIZE * 3, 0, 0);
        m_GridArray[6].transform.position += new Vector3(GRID_SIZE * 3, 0, 0);

        SwapGameObject(ref m_GridArray[0], ref m_GridArray[1]);
        SwapGameObject(ref m_GridArray[3], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[6], ref m_GridArray[7]);

        SwapGameObject(ref m_GridArray[2], ref m_GridArray[1]);
        SwapGameObject(ref m_GridArray[5], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[7]);
    }
    //X轴负方向 移动一格
    void X_Move_Sub_One()
    {
        // Column 2 jumps three tiles to the left of column 0; the swaps make it column 0, and old
        // columns 0 and 1 become columns 1 and 2.
        m_GridArray[2].transform.position -= new Vector3(GRID_SIZE * 3, 0, 0);
        m_GridArray[5].transform.position -= new Vector3(GRID_SIZE * 3, 0, 0);
        m_GridArray[8].transform.position -= new Vector3(GRID_SIZE * 3, 0, 0);

        SwapGameObject(ref m_GridArray[2], ref m_GridArray[0]);
        SwapGameObject(ref m_GridArray[5], ref m_GridArray[3]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[6]);

        SwapGameObject(ref m_GridArray[2], ref m_GridArray[1]);
        SwapGameObject(ref m_GridArray[5], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[7]);
    }
}
