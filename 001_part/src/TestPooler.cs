/*
 * Pooler subclass that adds nothing and behaves exactly like Pooler.
 */
using UnityEngine;

public class TestPooler : Pooler
{
	
}
