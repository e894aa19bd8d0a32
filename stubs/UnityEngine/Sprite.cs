// Engine stand-in (not the engine): art is a blank named placeholder.
namespace UnityEngine;

public class Sprite : Object {
}
