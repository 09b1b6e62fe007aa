/*
 * Finds the Fabric EventListener for an event name by searching the EventManager's transform tree,
 * and caches each result by name in the scene instance set up in Start. Before Start runs, or with
 * no instance, every lookup searches again without caching. With no EventManager, lookups return
 * null.
 */
using UnityEngine;
using System.Collections.Generic;
using Fabric;

public class FabricEventAccessor : MonoBehaviour 
{
	Dictionary<string, EventListener> eventListeners;
	static FabricEventAccessor instance;
		
	void Start()
	{
		instance = this;
		eventListeners = new Dictionary<string, EventListener>();
	}

	public static EventListener GetEventListener(string eventName)
	{
		EventManager manager = EventManager.Instance;
		
		if(!manager)
			return null;

		EventListener localListener = null; 

		if(instance) 
			localListener = instance.GetRegisteredEventListener(eventName);

		if(localListener)
			return localListener;

		// A cached null counts as a miss, so a name that has not been found is searched again on
		// each call.
		localListener = FindEventListener(manager.transform, eventName);

		if(instance)
			instance.RegisterEventListener(eventName, localListener);

		return localListener;
	}

	public EventListener GetRegisteredEventListener(string eventName)
	{
		if(!eventListeners.ContainsKey(eventName))
			return null;

		return eventListeners[eventName];
	}

	public void RegisterEventListener(string eventName, EventListener eventListener)
	{
		eventListeners[eventName] = eventListener;
	}

	static EventListener FindEventListener(Transform target, string eventName)
	{
		EventListener eventListener = null;
		
		foreach(Transform child in target)
		{
			eventListener = FindEventListener(child, eventName);
			
			if(eventListener)
				break;
		}
		
		// The node's own matching listener overrides any match found in its children.
		EventListener localListener = target.GetComponent<EventListener>();
		
		if(localListener && localListener._eventName == eventName)
			eventListener = localListener;
		
		return eventListener;
	}
}
