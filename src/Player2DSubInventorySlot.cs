/*
 * A selectable text option in an inventory sub-menu. Setup labels it from its action and draws it
 * in front, Select and Deselect swap a leading marker character, and PerformAction routes the
 * chosen action to the inventory two levels up the hierarchy, closing the menu before using or
 * examining the current item.
 */
using UnityEngine;

public class Player2DSubInventorySlot : MonoBehaviour
{
    /*  - Contextual Short Label for this Option
     *  - Whether this particular option is selected  */
    private string optionName;
    private bool isSelected;

    /*  - Dedicated TextMesh for this Option
     *  - Enumerated Action to use that choice around */
    private TextMesh tm;
    public action buttonAction;
    public enum action
    {
        use,
        examine,
        cancel
    }

    private void Awake()
    {
        Setup();
    }

    public void Setup()
    {
        switch (buttonAction)
        {
            case action.use:
                optionName = "Use";
                break;

			case action.examine:
				optionName = "Examine";
				break;

            case action.cancel:
                optionName = "Cancel";
                break;
        }

        tm = GetComponent<TextMesh>();
        // A sorting order of 100 draws the label over renderers with lower order in the same
        // layer.
        tm.GetComponent<Renderer>().sortingOrder = 100;

        tm.text = optionName;
        // Deselect pads with a space, so the label keeps the same width as the selected form that
        // starts with ">".
        Deselect();
    }

    public void PerformAction()
    {
        switch (buttonAction)
        {
            case action.use:
                Use();
                break;
			
		case action.examine:
				Examine();
				break;

            case action.cancel:
                Cancel();
                break;
        }
    }

    private void Use()
    {
        // Expects a Player2DInventory on the grandparent transform, and fetches it again on each
        // call.
        transform.parent.parent.GetComponent<Player2DInventory>().Close();
        transform.parent.parent.GetComponent<Player2DInventory>().currentItem.useItem();
    }

	private void Examine()
	{
		transform.parent.parent.GetComponent<Player2DInventory>().Close();
        transform.parent.parent.GetComponent<Player2DInventory>().currentItem.examineItem();
	}
	
    private void Cancel()
    {
        transform.parent.parent.GetComponent<Player2DInventory>().CloseSubMenu();
    }

    public void Select()
    {
        isSelected = true;
        tm.text = ">" + optionName;
    }

    public void Deselect()
    {
        isSelected = false;

        // Guards against Deselect running before Setup has cached the TextMesh.
        if (tm != null)
        {
            tm.text = " " + optionName;
        }
    }
}
