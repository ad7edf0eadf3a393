/*
 * Editor-time scatter tool that places foliage inside a rectangle marked by the first two child
 * transforms and puts the results under the third child. Inspector booleans act as one-shot
 * buttons polled in Update. Generate clears the old foliage, spawns grass or trees at random
 * points, and hides any object within 0.15 units of an earlier active one. It then runs the clean
 * pass, which destroys the hidden objects and restyles the rest.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class GrassGenerator : MonoBehaviour {

    [SerializeField] private bool generate;
    [SerializeField] private bool clear;
    [SerializeField] private bool clean;
    private Transform TopLeft;
    private Transform BottomRight;
    private Transform FoliageParent;

    [SerializeField] private int foliageAmount;

    [Header("Grass Info")]
    [SerializeField] private GameObject grassPrefab;
    [SerializeField] private Sprite[] grassSprites;

    [Header("Tree Info")]
    [SerializeField] private GameObject treePrefab;
    [SerializeField] private Sprite[] treeSprites;
    [SerializeField] private int treeSpawnPercent;

    private Vector3 tlPos;
    private Vector3 brPos;

    // Use this for initialization
    void Start()
    {
        FoliageParent = transform.GetChild(2);
    }

    // Update is called once per frame
    void Update()
    {
        // Flags run in this order and reset, so setting clear together with generate wipes the
        // fresh result.
        if (generate)
        {
            Generate();
            generate = false;
        }

        if (clear)
        {
            Clear();
            clear = false;
        }

        if (clean)
        {
            Clean();
            clean = false;
        }
    }

    //Affects GameObjects that are already under the current game object
    void Clean()
    {
        // The children are copied to a list first, because destroying them while enumerating the
        // transform would change the collection mid-loop.
        foreach (Transform t in FoliageParent.Cast<Transform>().ToList())
        {
            if (!t.gameObject.activeSelf)
                DestroyImmediate(t.gameObject);
        }

        foreach (Transform t in FoliageParent)
        {
            // This overrides the order set during generation, so every survivor ends on the
            // Background layer at -500; each child needs a SpriteRenderer.
            t.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, .85f);
            t.GetComponent<SpriteRenderer>().sortingLayerName = "Background";
            t.GetComponent<SpriteRenderer>().sortingOrder = -500;
        }
    }

    void Clear()
    {
        List<Transform> children = FoliageParent.transform.Cast<Transform>().ToList();
        foreach (Transform t in children)
            DestroyImmediate(t.gameObject);
    }

    void Generate()
    {
        print("GENERATE");

        TopLeft = transform.GetChild(0);
        BottomRight = transform.GetChild(1);
        FoliageParent = transform.GetChild(2);

        Clear();

        for (int i = 0; i < foliageAmount; i++)
        {
            float x = Random.Range(TopLeft.transform.position.x, BottomRight.transform.position.x);
            float y = Random.Range(TopLeft.transform.position.y, BottomRight.transform.position.y);

            Vector3 position = new Vector3(x, y, 1f);

            // Integer Range excludes the upper bound. With treeSpawnPercent 10 it returns 1..9, so
            // one spawn in nine is a tree; with 2 it always returns 1, so every spawn is a tree.
            if (Random.Range(1, treeSpawnPercent) != 1)
            {
                GameObject grassObject = Instantiate(grassPrefab, position, Quaternion.identity, FoliageParent);
                grassObject.GetComponent<SpriteRenderer>().sprite = grassSprites[Random.Range(0, grassSprites.Length)];
                grassObject.GetComponent<SpriteRenderer>().sortingOrder = -5;
            }

            else
            {
                GameObject treeObject = Instantiate(treePrefab, position, Quaternion.identity, FoliageParent);
                treeObject.GetComponent<SpriteRenderer>().sprite = treeSprites[Random.Range(0, treeSprites.Length)];
            }
        }

        foreach (Transform t in FoliageParent)
        {
            foreach (Transform other in FoliageParent)
            {
                if (other.Equals(t))
                    continue;

                // Checking t's own active state means only still-visible objects suppress their
                // neighbours, so the earliest child in a cluster survives.
                if (Vector2.Distance(t.position, other.position) < 0.15f && t.gameObject.activeInHierarchy)
                {
                    other.gameObject.SetActive(false);
                }
            }
        }

        Clean();
    }
}
