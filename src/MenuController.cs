using UnityEngine.InputSystem;

/// <summary>
/// The menu input actions. In Unity this class is generated from the project's input actions asset;
/// here it is written by hand: one map, Choose, with arrows, Enter, Escape and Space.
/// </summary>
public class MenuController
{
    public ChooseActions Choose { get; } = new ChooseActions();

    public class ChooseActions
    {
        public InputAction Up = new InputAction("<Keyboard>/upArrow");
        public InputAction Down = new InputAction("<Keyboard>/downArrow");
        public InputAction Left = new InputAction("<Keyboard>/leftArrow");
        public InputAction Right = new InputAction("<Keyboard>/rightArrow");
        public InputAction Choose = new InputAction("<Keyboard>/enter");
        public InputAction Back = new InputAction("<Keyboard>/escape");
        public InputAction SpaceX = new InputAction("<Keyboard>/space");

        InputAction[] All => new[] { Up, Down, Left, Right, Choose, Back, SpaceX };

        public void Enable()
        {
            foreach (InputAction action in All) action.Enable();
        }

        public void Disable()
        {
            foreach (InputAction action in All) action.Disable();
        }
    }
}
