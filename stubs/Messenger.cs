// Stand-in for the Messenger event bus the scripts use (Messenger, Messenger<T>, <T,U>, <T,U,V>):
// listeners are kept by message name and signature; a broadcast with no listener does nothing.
using System;
using System.Collections.Generic;

static class MessengerTable
{
	static readonly Dictionary<Tuple<string, Type>, Delegate> table = new Dictionary<Tuple<string, Type>, Delegate>();

	internal static void Add(string name, Delegate d)
	{
		// The key pairs the name with the delegate's type, so a listener of another signature
		// under the same name is kept apart and never reached by this broadcast; the Messenger
		// this imitates keys by name alone and throws a ListenerException when signatures differ.
		Tuple<string, Type> key = Tuple.Create(name, d.GetType());
		Delegate old;
		table.TryGetValue(key, out old);
		table[key] = Delegate.Combine(old, d);
	}

	internal static void Remove(string name, Delegate d)
	{
		Tuple<string, Type> key = Tuple.Create(name, d.GetType());
		Delegate old;
		if (table.TryGetValue(key, out old)) table[key] = Delegate.Remove(old, d);
	}

	internal static T Get<T>(string name) where T : class
	{
		Delegate d;
		table.TryGetValue(Tuple.Create(name, typeof(T)), out d);
		return d as T;
	}

	internal static void Clear() { table.Clear(); }
}

public static class Messenger
{
	public static void AddListener(string name, Action handler) { MessengerTable.Add(name, handler); }
	public static void RemoveListener(string name, Action handler) { MessengerTable.Remove(name, handler); }
	public static void Broadcast(string name) { Action a = MessengerTable.Get<Action>(name); if (a != null) a(); }
	internal static void Reset() { MessengerTable.Clear(); }
}

public static class Messenger<T>
{
	public static void AddListener(string name, Action<T> handler) { MessengerTable.Add(name, handler); }
	public static void RemoveListener(string name, Action<T> handler) { MessengerTable.Remove(name, handler); }
	public static void Broadcast(string name, T arg1) { Action<T> a = MessengerTable.Get<Action<T>>(name); if (a != null) a(arg1); }
}

public static class Messenger<T, U>
{
	public static void AddListener(string name, Action<T, U> handler) { MessengerTable.Add(name, handler); }
	public static void RemoveListener(string name, Action<T, U> handler) { MessengerTable.Remove(name, handler); }
	public static void Broadcast(string name, T arg1, U arg2) { Action<T, U> a = MessengerTable.Get<Action<T, U>>(name); if (a != null) a(arg1, arg2); }
}

public static class Messenger<T, U, V>
{
	public static void AddListener(string name, Action<T, U, V> handler) { MessengerTable.Add(name, handler); }
	public static void RemoveListener(string name, Action<T, U, V> handler) { MessengerTable.Remove(name, handler); }
	public static void Broadcast(string name, T arg1, U arg2, V arg3) { Action<T, U, V> a = MessengerTable.Get<Action<T, U, V>>(name); if (a != null) a(arg1, arg2, arg3); }
}
