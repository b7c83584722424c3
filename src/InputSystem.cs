using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions, as generated from the InputSystem actions asset: the Player map,
/// with Fire bound to the keyboard's space and Pause to escape.
/// </summary>
public class InputSystem
{
    public PlayerActions Player = new PlayerActions();

    public class PlayerActions
    {
        public InputAction Fire = new InputAction("Fire", binding: "<Keyboard>/space");
        public InputAction Pause = new InputAction("Pause", binding: "<Keyboard>/escape");

        public void Enable()
        {
            Fire.Enable();
            Pause.Enable();
        }

        public void Disable()
        {
            Fire.Disable();
            Pause.Disable();
        }
    }
}
