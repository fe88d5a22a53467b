// Stand-in for the touchscreen keyboard library that PTOpcoes.cs names with
// "using TouchscreenKeyboard;". No registry serves it and nothing of it is called.
namespace TouchscreenKeyboard {
    public class TouchscreenKeyboard {
    }
}
