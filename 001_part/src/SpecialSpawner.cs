/*
 * A PipeSpawner subclass that adds and overrides nothing.
 */
using UnityEngine;

public class SpecialSpawner : PipeSpawner {
}
