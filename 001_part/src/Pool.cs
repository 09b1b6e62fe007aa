/*
 * Builds one SubPool child per prefab named by the scene's Pooler components and prefills each
 * with instances. The first Pooler for a prefab gets minimumObjects + objectBuffer instances, and
 * later ones close to another Pooler add two more. Poolers found inside the new instances are
 * tracked so their prefabs get objects too. All Poolers in pooled objects are then linked to their
 * SubPool, and the "Spirit" SubPool is resized to spiritCount. Awake stores the Pool as the static
 * instance that GetPool returns.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pool : MonoBehaviour
{
		/// <summary>
		/// Groups scene Poolers under the SubPool for their prefab; CheckPooler matches them by
		/// name.
		/// </summary>
		Dictionary<SubPool, List<Pooler>> subPools;
		/// <summary>
		/// Maps a prefab used by a Pooler nested inside a pooled object to the scene Poolers whose
		/// objects contain it, or that spawn the same prefab.
		/// </summary>
		Dictionary<Transform, List<Pooler>> recursivelyCreatedPrefabs;

		/// <summary>
		/// Must create one instance of the prefab and enter it into the given SubPool.
		/// </summary>
		public delegate Poolable PoolObjectCreator (Transform prefab, SubPool subpool);

		PoolObjectCreator objectCreator;

		static Pool pool;
	
		public int spiritCount = 10;
		public int objectBuffer = 1;
		// The ammount of distance that is used to detect conflicts between poolers which share the same prefab
		public float distanceForConflict = 30.0f;

		public static Pool GetPool ()
		{
				return pool;
		}

		void Awake ()
		{
				// A Pool that already has children keeps them and is not rebuilt, though it still
				// becomes the static instance.
				if (transform.childCount < 1) {
						SetUpPools (new PoolObjectCreator (CreateNewPoolObject));
				}
				pool = this;
		}

		public void SetUpPools (PoolObjectCreator poolObjectCreator)
		{
				objectCreator = poolObjectCreator;
				ClearChildren ();
		
				subPools = new Dictionary<SubPool, List<Pooler>> ();
		
				// Captured once, so Poolers inside instances created below are not in this list.
				List<Pooler> allPoolers = new List<Pooler> (FindObjectsOfType<Pooler> ());
		
				recursivelyCreatedPrefabs = new Dictionary<Transform, List<Pooler>> ();
		
				foreach (Pooler pooler in allPoolers) {
						CheckPooler (pooler);
				}

				// Adds scene Poolers that spawn a nested prefab, so CreateObjectsForPrefab can
				// check them for conflicts.
				foreach (Pooler pooler in allPoolers) {
						foreach (KeyValuePair<Transform, List<Pooler>> entry in recursivelyCreatedPrefabs) {
								if (pooler.poolPrefab == entry.Key) {
										recursivelyCreatedPrefabs [entry.Key].Add (pooler);
								}
						}
				}
		
				foreach (KeyValuePair<Transform, List<Pooler>> entry in recursivelyCreatedPrefabs) {
						CreateObjectsForPrefab (entry.Key, entry.Value);
				}
		
				// Runs after every SubPool exists and points each Pooler inside a pooled object,
				// searched depth-first, at the SubPool named after its prefab.
				foreach (Transform child in transform) {
						foreach (Transform pooledObject in child) {
								List<Pooler> poolers = new List<Pooler> ();
								AddChildPoolersToList (pooledObject, poolers);

								foreach (Pooler pooler in poolers) {
										pooler.pool = FindSubPool (pooler.poolPrefab);
								}
						}
				}

				SubPool spiritSubPool = null;
				foreach (Transform child in transform) {
						if (child.name == "Spirit") {
								spiritSubPool = child.GetComponent<SubPool> ();
						}
				}
		
				if (!spiritSubPool) {
						return;
				}
		
				// For example, spiritCount 10 with 7 children adds 3. With 13 children additions
				// is −3, so nothing is added and the first 3 children are destroyed.
				int additions = spiritCount - spiritSubPool.transform.childCount;
				for (int i = 0; i < additions; i++) {
						spiritSubPool.AddObject (objectCreator);
				}
		
				if (additions < 0) {
						int index = 0;
						int deleteCount = Mathf.Abs (additions);
						// Collect all the ones to delete
						List<Transform> childrenToDelete = new List<Transform> ();
						foreach (Transform child in spiritSubPool.transform) {
								childrenToDelete.Add (child);
								index++;
								if (index >= deleteCount) {
										break;
								}
						}
						// Delete the children
						foreach (Transform child in childrenToDelete) {
								// DestroyImmediate removes the children at once, so the loop below
								// rebuilds poolables from the survivors only.
								DestroyImmediate (child.gameObject);
						}
						// Clear subpool's list of numbers and repopulate it with actual list
						spiritSubPool.poolables.Clear ();
						foreach (Transform child in spiritSubPool.transform) {
								spiritSubPool.poolables.Add (child.GetComponent<Poolable> ());
						}
				}
		}

		void CreateObjectsForPrefab (Transform prefab, List<Pooler> poolers)
		{
				// A prefab with no SubPool yet gets objectBuffer instances. An existing one gets
				// one more instance per listed Pooler that lies near another. These instances are
				// not scanned for nested Poolers.
				SubPool subPool = FindSubPool (prefab);
				
				if (!subPool) {
						subPool = CreateNewSubPool (prefab);
						for (int i = 0; i < objectBuffer; i++) {
								objectCreator (prefab, subPool);
						}
				} else {
						foreach (Pooler pooler in poolers) {
								if (ConflictWithPoolers (pooler, poolers)) {
										objectCreator (prefab, subPool);
								}
						}
				}
		}

		public SubPool FindSubPool (Transform prefab)
		{
				// Looks only among direct children by prefab name. It returns null when no child
				// or no SubPool component matches.
				Transform subTransform = transform.Find (prefab.name);
				if (subTransform) {
						return subTransform.GetComponent<SubPool> ();
				}
				return null;
		}

		void CheckPooler (Pooler pooler)
		{
				bool added = false;
		
				foreach (KeyValuePair<SubPool, List<Pooler>> entry in subPools) {
						// Matching is by name, so different prefabs with the same name share one
						// SubPool.
						if (entry.Key.name == pooler.poolPrefab.name) {
								AddPoolObject (pooler, entry.Value, entry.Key);
								added = true;
								break;
						}
				}
		
				if (!added) {
						CreatePoolerEntry (pooler, subPools);
				}
		}

		public void ClearChildren ()
		{
				List<GameObject> tempList = new List<GameObject> ();
				// Children are collected first because destroying them during enumeration would
				// change the set being walked.
				foreach (Transform child in transform) {
						tempList.Add (child.gameObject);
				}
				foreach (GameObject child in tempList) {
						DestroyImmediate (child);
				}
		}

		void AddPoolObject (Pooler newPooler, List<Pooler> poolers, SubPool subPool)
		{
				newPooler.pool = subPool;
		
				// If a Poolable is found to be too close to another Poolable, it is added a few times more
				if (ConflictWithPoolers (newPooler, poolers)) {
						CreateNewPoolObjectForPooler (newPooler, subPool);
						CreateNewPoolObjectForPooler (newPooler, subPool);
				}
		
				// A Pooler far from every other one adds no instances and shares the existing
				// ones.
				poolers.Add (newPooler);
		}

		/// <summary>
		/// The Pooler itself is skipped. With the default distanceForConflict of 30, Poolers 25
		/// apart conflict and 31 apart do not; an empty list gives false.
		/// </summary>
		bool ConflictWithPoolers (Pooler comparisonPooler, List<Pooler> poolers)
		{
				foreach (Pooler pooler in poolers) {
						if (pooler == comparisonPooler) {
				
						} else {
								float distance = Vector3.Distance (comparisonPooler.transform.position, pooler.transform.position);
								if (distance <= distanceForConflict) {
										return true;
								}
						}
				}

				return false;
		}

		void CreateNewPoolObjectForPooler (Pooler pooler, SubPool subPool)
		{
				Poolable poolable = objectCreator (pooler.poolPrefab, subPool);
				CheckPoolableForPoolers (poolable, pooler);
		}

		/// <summary>
		/// Each Pooler in the new object, the root included, records the top-level Pooler under its
		/// prefab without duplicates. The same scan then repeats on that prefab's own Poolable.
		/// </summary>
		void CheckPoolableForPoolers (Poolable poolable, Pooler parentPooler)
		{
				List<Pooler> poolers = new List<Pooler> ();
		
				AddChildPoolersToList (poolable.transform, poolers);
		
				foreach (Pooler pooler in poolers) {
						Transform prefab = pooler.poolPrefab;
			
						if (recursivelyCreatedPrefabs.ContainsKey (prefab)) {
								if (!recursivelyCreatedPrefabs [prefab].Contains (parentPooler)) {
										recursivelyCreatedPrefabs [prefab].Add (parentPooler);
								}
						} else {
								List<Pooler> list = new List<Pooler> ();
								list.Add (parentPooler);
								recursivelyCreatedPrefabs [prefab] = list;
						}
			
						CheckPoolableForPoolers (pooler.poolPrefab.GetComponent<Poolable> (), parentPooler);
				}
		}

		void AddChildPoolersToList (Transform target, List<Pooler> poolers)
		{
				// Post-order: children are added before the node itself, and inactive children are
				// included.
				foreach (Transform child in target) {
						AddChildPoolersToList (child, poolers);
				}
				Pooler p = target.GetComponent<Pooler> ();
				if (p) {
						poolers.Add (p);
				}
		}

		Poolable CreateNewPoolObject (Transform prefab, SubPool subPool)
		{
				// The prefab needs a Poolable on its root. EnterObject then parents and
				// deactivates the instance.
				Transform newSpawn = Instantiate (prefab, transform.position, prefab.rotation) as Transform;
				Poolable newPoolable = newSpawn.GetComponent<Poolable> ();
		
				subPool.EnterObject (newPoolable);
		
				return newPoolable;
		}

		void CreatePoolerEntry (Pooler pooler, Dictionary<SubPool, List<Pooler>> subPools)
		{
				SubPool subPool = CreateNewSubPool (pooler.poolPrefab);
		
				pooler.pool = subPool;
		
				// With minimumObjects 1 and objectBuffer 1, the first Pooler for a prefab creates
				// 2 instances.
				for (int i = 0; i < pooler.minimumObjects + objectBuffer; i++) {
						CreateNewPoolObjectForPooler (pooler, subPool);
				}
		
				List<Pooler> list = new List<Pooler> ();
				list.Add (pooler);
				subPools [subPool] = list;
		}

		SubPool CreateNewSubPool (Transform prefab)
		{
				GameObject subpoolObj = new GameObject ();
				SubPool subPool = subpoolObj.AddComponent<SubPool> ();
				subpoolObj.transform.position = transform.position;
				subpoolObj.transform.parent = transform;
				// This name is what FindSubPool and CheckPooler look up.
				subPool.name = prefab.name;
				subPool.prefab = prefab;
		
				return subPool;
		}
}
