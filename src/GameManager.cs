/*
 * Builds a square grid of Cell objects filling a 10-unit area and steps Conway's Game of Life over
 * it. Start instantiates the cells into a 2D array that Simulate and CalculateSum then read by
 * index. Each Space press toggles Playing and also runs one generation. Simulate first records
 * every cell's next state, then applies them all, so changes made within a generation never affect
 * its neighbour counts. Instance must be set in Awake before any Cell click reads it.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public bool Playing = false;
    public Transform CellParent;
    public int Resolution;
    public Cell CellPrefab;
    public float frameSpeed = 3f;
    float timer;
    Cell[,] cells;
    public static GameManager Instance;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        timer = 0f;
        Playing = false;
        cells = new Cell[Resolution, Resolution];
        // Side length of each cell; for example, Resolution 20 gives 0.5 units.
        float _size = 10f / Resolution;

        for (int x = 0; x < Resolution; x++)
        {
            for (int y = 0; y < Resolution; y++)
            {
                // Column x moves right from -5 and row y moves down from 5, so cells[0,0] sits at
                // the top-left.
                Cell cell = Instantiate(CellPrefab, new Vector2(-5f + (x * _size), 5 - (y * _size)), Quaternion.identity, CellParent);
                cell.transform.localScale = new Vector2(_size, _size);
                cells[x, y] = cell;
            }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Playing = !Playing;
        }

        if (Input.GetKeyDown(KeyCode.Minus))
        {
            frameSpeed += .5f;
        }

        if (Input.GetKeyDown(KeyCode.Equals))
        {
            frameSpeed -= .5f;
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            Debug.Log("test");
        }
        // Clamps frameSpeed to the range 1 to 5 after the key adjustments.
        frameSpeed = (frameSpeed > 5f) ? 5 : frameSpeed;
        frameSpeed = (frameSpeed < 1f) ? 1 : frameSpeed;



        if (Input.GetKeyDown(KeyCode.Space))
        {
            Simulate();
        }
    }

    private void Simulate()
    {
        string[,] cellsTemp = new string[Resolution, Resolution];

        for (int x = 0; x < Resolution; x++)
        {
            for (int y = 0; y < Resolution; y++)
            {
                int sum = CalculateSum(cells, x, y);
                if (!cells[x, y].isDead) // cell is alive
                {
                    if (sum == 3 || sum == 2) //3 or 2 neighbour
                    {
                        cellsTemp[x, y] = "alive";
                    }
                    else
                    {
                        cellsTemp[x, y] = "dead";
                    }
                }
                else // cell is dead
                {
                    if (sum == 3) // 3 neighbour
                    {
                        cellsTemp[x, y] = "alive";
                    }
                    else
                    {
                        cellsTemp[x, y] = "dead";
                    }
                }
            }
        }

        for (int x = 0; x < Resolution; x++)
        {
            for (int y = 0; y < Resolution; y++)
            {
                cells[x, y].SetState(cellsTemp[x, y]);
            }
        }
    }

    /// <summary>
    /// Counts the live cells in the 3x3 block around (x, y), skipping positions outside the grid so
    /// edges do not wrap, then subtracts the centre if it is alive. For example, a corner cell can
    /// reach at most 3.
    /// </summary>
    public int CalculateSum(Cell[,] grid, int x, int y)
    {
        int sum = 0;

        for (int i = x - 1; i <= x + 1; i++)
        {
            for (int j = y - 1; j <= y + 1; j++)
            {
                if (i >= 0 && i <= Resolution-1 && j >= 0 && j <= Resolution-1 && !grid[i, j].isDead)
                {
                    sum++;
                }
            }
        }

        // minus the cell
        if (!grid[x, y].isDead)
        {
            sum--;
        }

        return sum;
    }
}
