/*
 * Saves full-screen screenshots as PNGs under the streaming assets folder and reads them back as
 * textures, one file per memory. CaptureMemory and GetMemoryTexture build the same path from the
 * enum's integer value, so the two must change together.
 */
using UnityEngine;
using System.IO;

public class MemoryManager : MonoBehaviour
{
    /// <summary>
    /// File names come from each member's position, with Hello as 0, so inserting or reordering
    /// members makes existing PNGs load for the wrong memory.
    /// </summary>
    public enum MemoryID
    {
        Hello,
        RockPaperScissors,
        FirstBedroom,
        FirstTraversal,
        DundeeQuest,
        TortleyQuest,
        FranceQuest,
        ArborQuest,
        LloydQuest,
        TootQuest,
        GrinQuest,
        BeanQuest,
        RudyQuest,
        ScroobertQuest,
        PhoneyQuest,
        CauldronQuest,
        DejoBravisaQuest,
        MortonQuest,
        WakingUp,
        LeavingTown,
        FirstTeamFight,
        IslaHoldingTeam,
        DefeatingRaff,
        DefeatingSnoodle,
        Speech,
    }
    /// <summary>
    /// Captures the fullscreen of a memory
    /// </summary>
    public static void CaptureMemory(MemoryID memory)
    {
        if (!Directory.Exists(Application.streamingAssetsPath + "\\Memories"))
        {
            Directory.CreateDirectory(Application.streamingAssetsPath + "\\Memories");
        }

        // FirstBedroom is 2, so its file is Memories\2.png.
        string filePath = Path.Combine(Application.streamingAssetsPath, "Memories\\" + ((int)memory).ToString() + ".png");
        // The capture is taken at the end of the current frame, so the file is not there yet when
        // this method returns.
        ScreenCapture.CaptureScreenshot(filePath);
    }
    /// <summary>
    /// Finds Memory Texture on save file
    /// </summary>
    public static Texture2D GetMemoryTexture(MemoryID memory)
    {
        string filePath = Path.Combine(Application.streamingAssetsPath, "Memories\\" + ((int)memory).ToString() + ".png");
        if (!File.Exists(filePath))
        {
            return null;
        }
        byte[] pngBytes = File.ReadAllBytes(filePath);

        if (pngBytes == null)
        {
            return null;
        }
        // The 2x2 size is only a starting size; LoadImage resizes the texture to the PNG's
        // dimensions.
        Texture2D tex = new Texture2D(2, 2);
        tex.LoadImage(pngBytes);
        return tex;
    }
}
