/*
 * Builds a chain of water edge pieces in the editor, one child at a time. The serialized booleans
 * act as one-shot buttons: Update clears each ticked flag and runs its action in the order fill,
 * deleteLast, expand, turnRight, turnLeft, so flags ticked together chain off each other's new
 * pieces. Expand, TurnLeft and TurnRight each read the last child, tell its kind from its name and
 * its facing from its local y angle, then instantiate a prefab as the new last child, offset from
 * that piece. The names they give new pieces are what the next call reads.
 */
using UnityEngine;
[ExecuteInEditMode]
public class WaterBuilder : MonoBehaviour
{
    /// <summary>
    /// expand adds a flat, turnLeft adds an inside corner, turnRight adds an outside corner, and
    /// deleteLast removes the last child.
    /// </summary>
    [SerializeField] bool expand, turnLeft, turnRight, deleteLast;
    [SerializeField] GameObject flatWaterPrefab, insideCornerPrefab, outsideCornerPrefab;
    /// <summary>
    /// This is the spacing between two consecutive flat pieces along the chain's direction.
    /// </summary>
    float flatBuildOffset = 1.75f;
    [SerializeField] Sprite waterFill;
    [SerializeField] bool fill;

    // Update is called once per frame
    void Update()
    {
        // Only children whose names contain OUTSIDE are touched. Each must have a first child with
        // a SpriteRenderer, which gets the waterFill sprite and is switched on.
        if (fill)
        {
            fill = false;
            foreach (Transform t in transform)
            {
                if (t.gameObject.name.Contains("OUTSIDE"))
                {
                    t.GetChild(0).GetComponent<SpriteRenderer>().sprite = waterFill;
                    t.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

                }
            }

        }
        // This runs before expand and the turns, so ticking deleteLast together with expand
        // removes the last piece first, and expand then builds from the piece before it.
        if (deleteLast)
        {
            deleteLast = false;
            // DestroyImmediate is used because Destroy is not allowed outside play mode. There
            // must be at least one child, since GetChild(-1) throws.
            DestroyImmediate(transform.GetChild(transform.childCount - 1).gameObject);
        }
        if (expand)
        {
            expand = false;
            Expand();
        }
        // turnRight runs before turnLeft, so ticking both places an outside corner and then an
        // inside corner after it.
        if (turnRight)
        {
            turnRight = false;
            TurnRight();
        }
        if (turnLeft)
        {
            turnLeft = false;
            TurnLeft();
        }
    }
    /// <summary>
    /// Appends one flat piece after the last child. In every branch the offset for facing 0 is
    /// rotated about y by the last piece's angle, so +x at 0 becomes -z at 90, -x at 180 and +z at
    /// 270. A flat keeps the facing of a flat or inside corner before it and turns 180 degrees from
    /// an outside corner. Nothing is added when the name contains none of FLAT, INSIDE or OUTSIDE,
    /// or when y is not exactly 0, 90, 180 or 270. Like the turn methods, it needs at least one
    /// child.
    /// </summary>
    void Expand()
    {
        // The last child in hierarchy order is the end of the chain, so reordering pieces by hand
        // changes where building continues.
        Transform lastPiece = transform.GetChild(transform.childCount - 1);
        //we are placing a flat next
        if (lastPiece.name.Contains("FLAT"))
        {

            //last flat was 0, build to the right
            if (lastPiece.localEulerAngles.y == 0)
            {
                // For a flat after a flat, the new piece goes one flatBuildOffset further on and
                // copies the last piece's rotation and scale. A flat at (3, 0, 0) facing 0 gets a
                // new flat at (4.75, 0, 0).
                GameObject newFlat = Instantiate(flatWaterPrefab, this.transform);
                newFlat.transform.localPosition = lastPiece.localPosition + new Vector3(flatBuildOffset, 0, 0);
                newFlat.transform.localEulerAngles = lastPiece.localEulerAngles;
                newFlat.transform.localScale = lastPiece.localScale;
                // The name must keep the word FLAT, because all three build methods choose the
                // branch for the next piece by this substring.
                newFlat.name = "FLAT WATER";
            }
            //last flat was 90, build forward
            else if (lastPiece.localEulerAngles.y == 90)
            {
                // A flat at (0, 0, 0) facing 90 gets its successor at (0, 0, -1.75).
                GameObject newFlat = Instantiate(flatWaterPrefab, this.transform);
                newFlat.transform.localPosition = lastPiece.localPosition - new Vector3(0, 0, flatBuildOffset);
                newFlat.transform.localEulerAngles = lastPiece.localEulerAngles;
                newFlat.transform.localScale = lastPiece.localScale;
                newFlat.name = "FLAT WATER";
            }
            //last flat was 270, build backward (unused currently)
            else if (lastPiece.localEulerAngles.y == 270)
            {
                GameObject newFlat = Instantiate(flatWaterPrefab, this.transform);
                newFlat.transform.localPosition = lastPiece.localPosition + new Vector3(0, 0, flatBuildOffset);
                newFlat.transform.localEulerAngles = lastPiece.localEulerAngles;
                newFlat.transform.localScale = lastPiece.localScale;
                newFlat.name = "FLAT WATER";
            }
            //last flat was 180, build left (unused currently)
            else if (lastPiece.localEulerAngles.y == 180)
            {
                GameObject newFlat = Instantiate(flatWaterPrefab, this.transform);
                newFlat.transform.localPosition = lastPiece.localPosition - new Vector3(flatBuildOffset, 0, 0);
                newFlat.transform.localEulerAngles = lastPiece.localEulerAngles;
                newFlat.transform.localScale = lastPiece.localScale;
                newFlat.name = "FLAT WATER";
            }
        }
        else if (lastPiece.name.Contains("INSIDE"))
        {

            //last inside was facing 0
            if (lastPiece.localEulerAngles.y == 0)
            {
                // For a flat after an inside corner, the new piece goes 1.45 along the corner's
                // facing and keeps its y angle, with the x tilt of 90. Unlike flat after flat,
                // scale is not copied, so the new piece keeps the prefab's scale.
                GameObject newFlat = Instantiate(flatWaterPrefab, this.transform);
                newFlat.transform.localPosition = lastPiece.localPosition + new Vector3(1.45f, 0, 0);
                // Flats built from corners get their rotation written out in full instead of
                // copied, with x 90 and z 0.
                newFlat.transform.localEulerAngles = new Vector3(90, 0, 0);
                newFlat.name = "FLAT WATER";

            }
            //last inside was facing 90
            else if (lastPiece.localEulerAngles.y == 90)
            {
                GameObject newFlat = Instantiate(flatWaterPrefab, this.transform);
                newFlat.transform.localPosition = lastPiece.localPosition + new Vector3(0, 0, -1.45f);
                newFlat.transform.localEulerAngles = new Vector3(90, 90, 0);
                newFlat.name = "FLAT WATER";
            }
            //last inside was facing 270
            else if (lastPiece.localEulerAngles.y == 270)
            {
                GameObject newFlat = Instantiate(flatWaterPrefab, this.transform);
                newFlat.transform.localPosition = lastPiece.localPosition + new Vector3(0, 0, 1.45f);
                // -90 and 270 describe the same facing about y.
                newFlat.transform.localEulerAngles = new Vector3(90, -90, 0);
                newFlat.name = "FLAT WATER";
            }
            //last inside was facing 180
            else if (lastPiece.localEulerAngles.y == 180)
            {
                // An inside corner at (5, 0, 5) facing 180 gives a flat at (3.55, 0, 5).
                GameObject newFlat = Instantiate(flatWaterPrefab, this.transform);
                newFlat.transform.localPosition = lastPiece.localPosition + new Vector3(-1.45f, 0, 0);
                newFlat.transform.localEulerAngles = new Vector3(90, 180, 0);
                newFlat.name = "FLAT WATER";
            }
        }
        else if (lastPiece.name.Contains("OUTSIDE"))
        {

            //last outside was facing 0
            if (lastPiece.localEulerAngles.y == 0)
            {
                // For a flat after an outside corner, the offset for facing 0 is (-1.625, 0, 0.6)
                // and the flat faces 180 degrees away from the corner. A corner at y 90 gives
                // offset (0.6, 0, 1.625) and a flat at y -90.
                GameObject newFlat = Instantiate(flatWaterPrefab, this.transform);
                newFlat.transform.localPosition = lastPiece.localPosition + new Vector3(-1.625f, 0, .6f);
                newFlat.transform.localEulerAngles = new Vector3(90, 180, 0);
                newFlat.name = "FLAT WATER";

            }
            //last outside was facing 90
            else if (lastPiece.localEulerAngles.y == 90)
            {
                GameObject newFlat = Instantiate(flatWaterPrefab, this.transform);
                newFlat.transform.localPosition = lastPiece.localPosition + new Vector3(.6f, 0, 1.625f);
                newFlat.transform.localEulerAngles = new Vector3(90, -90, 0);
                newFlat.name = "FLAT WATER";
            }
            //last outside was facing 270
            else if (lastPiece.localEulerAngles.y == 270)
            {
                // An outside corner at y 270 gives offset (-0.6, 0, -1.625) and a flat at y 90.
                GameObject newFlat = Instantiate(flatWaterPrefab, this.transform);
                newFlat.transform.localPosition = lastPiece.localPosition + new Vector3(-.6f, 0, -1.625f);
                newFlat.transform.localEulerAngles = new Vector3(90, 90, 0);
                newFlat.name = "FLAT WATER";
            }
            //last outside was facing 180
            else if (lastPiece.localEulerAngles.y == 180)
            {
                GameObject newFlat = Instantiate(flatWaterPrefab, this.transform);
                newFlat.transform.localPosition = lastPiece.localPosition + new Vector3(1.625f, 0, -.6f);
                newFlat.transform.localEulerAngles = new Vector3(90, 0, 0);
                newFlat.name = "FLAT WATER";
            }
        }

    }
    /// <summary>
    /// Appends an inside corner after the last child, with offsets rotated by the last piece's
    /// facing as in Expand. From a flat or inside corner, the new corner faces 90 degrees less than
    /// the last piece; from an outside corner, it faces 90 degrees more. Names or angles that match
    /// no branch add nothing.
    /// </summary>
    void TurnLeft()
    {
        Transform lastPiece = transform.GetChild(transform.childCount - 1);
        //we are placing an inside next
        if (lastPiece.name.Contains("FLAT"))
        {

            //last flat was 0, build to the right
            if (lastPiece.localEulerAngles.y == 0)
            {
                // From a flat, the offset for facing 0 is (2.175, 0, 0.675). A flat at y 90
                // rotates it to (0.675, 0, -2.175) and gives a corner at y 0.
                GameObject newInCorner = Instantiate(insideCornerPrefab, this.transform);
                newInCorner.transform.localPosition = lastPiece.localPosition + new Vector3(2.175f, 0, .675f);
                newInCorner.transform.localEulerAngles = new Vector3(90, 270, 0);
                // This name makes the next call take its INSIDE branch.
                newInCorner.name = "INSIDE CORNER";
            }
            //last flat was 90, build forward
            else if (lastPiece.localEulerAngles.y == 90)
            {
                GameObject newInCorner = Instantiate(insideCornerPrefab, this.transform);
                newInCorner.transform.localPosition = lastPiece.localPosition + new Vector3(.675f, 0, -2.175f);
                newInCorner.transform.localEulerAngles = new Vector3(90, 0, 0);
                newInCorner.name = "INSIDE CORNER";
            }
            //last flat was 270, build backward (unused currently)
            else if (lastPiece.localEulerAngles.y == 270)
            {
                GameObject newInCorner = Instantiate(insideCornerPrefab, this.transform);
                newInCorner.transform.localPosition = lastPiece.localPosition + new Vector3(-.675f, 0, 2.175f);
                newInCorner.transform.localEulerAngles = new Vector3(90, 180, 0);
                newInCorner.name = "INSIDE CORNER";
            }
            //last flat was 180, build left (unused currently)
            else if (lastPiece.localEulerAngles.y == 180)
            {
                // At y 180 the offset for facing 0 is negated in both axes, and the corner gets y
                // 90.
                GameObject newInCorner = Instantiate(insideCornerPrefab, this.transform);
                newInCorner.transform.localPosition = lastPiece.localPosition + new Vector3(-2.175f, 0, -.675f);
                newInCorner.transform.localEulerAngles = new Vector3(90, 90, 0);
                newInCorner.name = "INSIDE CORNER";
            }
        }
        else if (lastPiece.name.Contains("INSIDE"))
        {

            //last inside was facing 0
            if (lastPiece.localEulerAngles.y == 0)
            {
                // From an inside corner the lead is 1.875 instead of 2.175, with the same 0.675
                // sideways shift. At y 0 the new corner gets y -90.
                GameObject newInCorner = Instantiate(insideCornerPrefab, this.transform);
                newInCorner.transform.localPosition = lastPiece.localPosition + new Vector3(1.875f, 0, .675f);
                newInCorner.transform.localEulerAngles = new Vector3(90, -90, 0);
                newInCorner.name = "INSIDE CORNER";

            }
            //last inside was facing 90
            else if (lastPiece.localEulerAngles.y == 90)
            {
                GameObject newInCorner = Instantiate(insideCornerPrefab, this.transform);
                newInCorner.transform.localPosition = lastPiece.localPosition + new Vector3(.675f, 0, -1.875f);
                newInCorner.transform.localEulerAngles = new Vector3(90, 0, 0);
                newInCorner.name = "INSIDE CORNER";
            }
            //last inside was facing 270
            else if (lastPiece.localEulerAngles.y == 270)
            {
                // An inside corner at (0, 0, 0) facing 270 gives a new one at (-0.675, 0, 1.875)
                // facing 180.
                GameObject newInCorner = Instantiate(insideCornerPrefab, this.transform);
                newInCorner.transform.localPosition = lastPiece.localPosition + new Vector3(-.675f, 0, 1.875f);
                newInCorner.transform.localEulerAngles = new Vector3(90, 180, 0);
                newInCorner.name = "INSIDE CORNER";
            }
            //last inside was facing 180
            else if (lastPiece.localEulerAngles.y == 180)
            {
                GameObject newInCorner = Instantiate(insideCornerPrefab, this.transform);
                newInCorner.transform.localPosition = lastPiece.localPosition + new Vector3(-1.875f, 0, -.675f);
                newInCorner.transform.localEulerAngles = new Vector3(90, 90, 0);
                newInCorner.name = "INSIDE CORNER";
            }
        }
        else if (lastPiece.name.Contains("OUTSIDE"))
        {

            //last outside was facing 0
            if (lastPiece.localEulerAngles.y == 0)
            {
                // From an outside corner, the offset for facing 0 is (-2.05, 0, -0.075) and the
                // new corner turns the other way: y 0 gives 90 and y 180 gives -90.
                GameObject newInCorner = Instantiate(insideCornerPrefab, this.transform);
                newInCorner.transform.localPosition = lastPiece.localPosition + new Vector3(-2.05f, 0, -.075f);
                newInCorner.transform.localEulerAngles = new Vector3(90, 90, 0);
                newInCorner.name = "INSIDE CORNER";

            }
            //last outside was facing 90
            else if (lastPiece.localEulerAngles.y == 90)
            {
                GameObject newInCorner = Instantiate(insideCornerPrefab, this.transform);
                newInCorner.transform.localPosition = lastPiece.localPosition + new Vector3(-.075f, 0, 2.05f);
                newInCorner.transform.localEulerAngles = new Vector3(90, 180, 0);
                newInCorner.name = "INSIDE CORNER";
            }
            //last outside was facing 270
            else if (lastPiece.localEulerAngles.y == 270)
            {
                // An outside corner facing 270 gives an inside corner at offset (0.075, 0, -2.05)
                // facing 0.
                GameObject newInCorner = Instantiate(insideCornerPrefab, this.transform);
                newInCorner.transform.localPosition = lastPiece.localPosition + new Vector3(.075f, 0, -2.05f);
                newInCorner.transform.localEulerAngles = new Vector3(90, 0, 0);
                newInCorner.name = "INSIDE CORNER";
            }
            //last outside was facing 180
            else if (lastPiece.localEulerAngles.y == 180)
            {
                GameObject newInCorner = Instantiate(insideCornerPrefab, this.transform);
                newInCorner.transform.localPosition = lastPiece.localPosition + new Vector3(2.05f, 0, .075f);
                newInCorner.transform.localEulerAngles = new Vector3(90, -90, 0);
                newInCorner.name = "INSIDE CORNER";
            }
        }

    }
    /// <summary>
    /// Appends an outside corner after the last child, with offsets rotated by the last piece's
    /// facing as in Expand. From a flat or inside corner, the new corner faces 90 degrees less than
    /// the last piece; from an outside corner, it faces 90 degrees more. Names or angles that match
    /// no branch add nothing.
    /// </summary>
    void TurnRight()
    {
        Transform lastPiece = transform.GetChild(transform.childCount - 1);
        //we are placing an outside next
        if (lastPiece.name.Contains("FLAT"))
        {

            //last flat was 0, build to the right
            if (lastPiece.localEulerAngles.y == 0)
            {
                // From a flat, the offset for facing 0 is (2.425, 0, -0.25). At y 180 this becomes
                // (-2.425, 0, 0.25), with the corner at y 90.
                GameObject newOutCorner = Instantiate(outsideCornerPrefab, this.transform);
                newOutCorner.transform.localPosition = lastPiece.localPosition + new Vector3(2.425f, 0, -.25f);
                newOutCorner.transform.localEulerAngles = new Vector3(90, -90, 0);
                // This name makes the next call take its OUTSIDE branch.
                newOutCorner.name = "OUTSIDE CORNER";
            }
            //last flat was 90, build forward
            else if (lastPiece.localEulerAngles.y == 90)
            {
                GameObject newOutCorner = Instantiate(outsideCornerPrefab, this.transform);
                newOutCorner.transform.localPosition = lastPiece.localPosition + new Vector3(-.25f, 0, -2.425f);
                newOutCorner.transform.localEulerAngles = new Vector3(90, 0, 0);
                newOutCorner.name = "OUTSIDE CORNER";
            }
            //last flat was 270, build backward (unused currently)
            else if (lastPiece.localEulerAngles.y == 270)
            {
                // A flat facing 270 gives offset (0.25, 0, 2.425) and a corner at y -180, which is
                // the same facing as 180.
                GameObject newOutCorner = Instantiate(outsideCornerPrefab, this.transform);
                newOutCorner.transform.localPosition = lastPiece.localPosition + new Vector3(.25f, 0, 2.425f);
                newOutCorner.transform.localEulerAngles = new Vector3(90, -180, 0);
                newOutCorner.name = "OUTSIDE CORNER";
            }
            //last flat was 180, build left (unused currently)
            else if (lastPiece.localEulerAngles.y == 180)
            {
                GameObject newOutCorner = Instantiate(outsideCornerPrefab, this.transform);
                newOutCorner.transform.localPosition = lastPiece.localPosition + new Vector3(-2.425f, 0, .25f);
                newOutCorner.transform.localEulerAngles = new Vector3(90, 90, 0);
                newOutCorner.name = "OUTSIDE CORNER";
            }
        }
        else if (lastPiece.name.Contains("INSIDE"))
        {

            //last inside was facing 0
            if (lastPiece.localEulerAngles.y == 0)
            {
                // From an inside corner only the lead shrinks, to 2.125. For example, y 270 gives
                // offset (0.25, 0, 2.125) and a corner at y 180.
                GameObject newOutCorner = Instantiate(outsideCornerPrefab, this.transform);
                newOutCorner.transform.localPosition = lastPiece.localPosition + new Vector3(2.125f, 0, -.25f);
                newOutCorner.transform.localEulerAngles = new Vector3(90, -90, 0);
                newOutCorner.name = "OUTSIDE CORNER";

            }
            //last inside was facing 90
            else if (lastPiece.localEulerAngles.y == 90)
            {
                GameObject newOutCorner = Instantiate(outsideCornerPrefab, this.transform);
                newOutCorner.transform.localPosition = lastPiece.localPosition + new Vector3(-.25f, 0, -2.125f);
                newOutCorner.transform.localEulerAngles = new Vector3(90, 0, 0);
                newOutCorner.name = "OUTSIDE CORNER";
            }
            //last inside was facing 270
            else if (lastPiece.localEulerAngles.y == 270)
            {
                GameObject newOutCorner = Instantiate(outsideCornerPrefab, this.transform);
                newOutCorner.transform.localPosition = lastPiece.localPosition + new Vector3(.25f, 0, 2.125f);
                newOutCorner.transform.localEulerAngles = new Vector3(90, 180, 0);
                newOutCorner.name = "OUTSIDE CORNER";
            }
            //last inside was facing 180
            else if (lastPiece.localEulerAngles.y == 180)
            {
                GameObject newOutCorner = Instantiate(outsideCornerPrefab, this.transform);
                newOutCorner.transform.localPosition = lastPiece.localPosition + new Vector3(-2.125f, 0, .25f);
                newOutCorner.transform.localEulerAngles = new Vector3(90, 90, 0);
                newOutCorner.name = "OUTSIDE CORNER";
            }
        }
        else if (lastPiece.name.Contains("OUTSIDE"))
        {

            //last outside was facing 0
            if (lastPiece.localEulerAngles.y == 0)
            {
                // For an outside corner after an outside corner, the offset for facing 0 is (-2.3,
                // 0, 0.85), so y 90 gives (0.85, 0, 2.3) and a corner at y 180.
                GameObject newOutCorner = Instantiate(outsideCornerPrefab, this.transform);
                newOutCorner.transform.localPosition = lastPiece.localPosition + new Vector3(-2.3f, 0, .85f);
                newOutCorner.transform.localEulerAngles = new Vector3(90, 90, 0);
                newOutCorner.name = "OUTSIDE CORNER";

            }
            //last outside was facing 90
            else if (lastPiece.localEulerAngles.y == 90)
            {
                GameObject newOutCorner = Instantiate(outsideCornerPrefab, this.transform);
                newOutCorner.transform.localPosition = lastPiece.localPosition + new Vector3(.85f, 0, 2.3f);
                newOutCorner.transform.localEulerAngles = new Vector3(90, 180, 0);
                newOutCorner.name = "OUTSIDE CORNER";
            }
            //last outside was facing 270
            else if (lastPiece.localEulerAngles.y == 270)
            {
                // An outside corner at y 270 places the next one at offset (-0.85, 0, -2.3),
                // facing 0.
                GameObject newOutCorner = Instantiate(outsideCornerPrefab, this.transform);
                newOutCorner.transform.localPosition = lastPiece.localPosition + new Vector3(-.85f, 0, -2.3f);
                newOutCorner.transform.localEulerAngles = new Vector3(90, 0, 0);
                newOutCorner.name = "OUTSIDE CORNER";
            }
            //last outside was facing 180
            else if (lastPiece.localEulerAngles.y == 180)
            {
                GameObject newOutCorner = Instantiate(outsideCornerPrefab, this.transform);
                newOutCorner.transform.localPosition = lastPiece.localPosition + new Vector3(2.3f, 0, -.85f);
                newOutCorner.transform.localEulerAngles = new Vector3(90, -90, 0);
                newOutCorner.name = "OUTSIDE CORNER";
            }
        }

    }
}
