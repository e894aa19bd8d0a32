// Engine stand-in (not the engine): a blank named placeholder material.
namespace UnityEngine;

public class Material : Object {
}
