// Stands in for StrangeIoC, which no package registry serves: a context that binds interface to class
// (one lazy instance each, itself injected), maps events to commands run inside Dispatch, and keeps
// listeners.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

[AttributeUsage(AttributeTargets.Property)]
public class Inject : Attribute
{
	public Inject(object name = null) => this.name = name;

	public object name;
}

namespace strange.extensions.context.api
{
	public enum ContextKeys
	{
		CONTEXT_VIEW,
		CONTEXT_DISPATCHER
	}
}

namespace strange.extensions.dispatcher.eventdispatcher.api
{
	public interface IEvent
	{
		object data { get; }
	}

	public delegate void EventCallback(IEvent evt);

	public delegate void EmptyCallback();

	public interface IEventDispatcher
	{
		void Dispatch(object evt);
		void Dispatch(object evt, object data);
		void AddListener(object evt, EventCallback callback);
		void AddListener(object evt, EmptyCallback callback);
		void RemoveListener(object evt, EventCallback callback);
		void RemoveListener(object evt, EmptyCallback callback);
		void UpdateListener(bool add, object evt, EventCallback callback);
	}
}

namespace strange.extensions.command.impl
{
	public abstract class EventCommand
	{
		private static readonly HashSet<EventCommand> retained = new();

		public abstract void Execute();

		public void Retain() => retained.Add(this);

		/// <summary>
		/// dispatched is a static hook with no StrangeIoC counterpart; it sees every event before
		/// any command or listener does.
		/// </summary>
		public void Release() => retained.Remove(this);
	}
}

namespace strange.extensions.context.impl
{
	public class Context : IEventDispatcher
	{
		public static Action<object, object> dispatched;

		private readonly Dictionary<object, object> instances = new();
		private readonly Dictionary<Type, Type> bindings = new();
		private readonly Dictionary<object, Type> commands = new();
		private readonly Dictionary<object, List<Delegate>> listeners = new();

		public Context(GameObject view)
		{
			this.instances[ContextKeys.CONTEXT_VIEW] = view;
			this.instances[ContextKeys.CONTEXT_DISPATCHER] = this;
		}

		/// <summary>
		/// Each bound interface gets one instance, made on the first Get and shared by every
		/// injection, whereas StrangeIoC's Bind().To() without ToSingleton gives each injection a
		/// new instance.
		/// </summary>
		public void Bind<TInterface, TClass>() where TClass : TInterface => this.bindings[typeof(TInterface)] = typeof(TClass);

		public void Map<TCommand>(object evt) where TCommand : EventCommand => this.commands[evt] = typeof(TCommand);

		public T Get<T>() => (T)this.Get(typeof(T));

		private object Get(Type type)
		{
			if (!this.instances.TryGetValue(type, out object instance))
			{
				this.instances[type] = instance = Activator.CreateInstance(this.bindings[type]);
				this.Inject(instance);
			}
			return instance;
		}

		private void Inject(object target)
		{
			foreach (PropertyInfo property in target.GetType().GetProperties())
			{
				Inject inject = property.GetCustomAttribute<Inject>();
				if (inject != null)
				{
					property.SetValue(target, inject.name != null ? this.instances[inject.name] : this.Get(property.PropertyType));
				}
			}
		}

		public void Dispatch(object evt) => this.Dispatch(evt, null);

		public void Dispatch(object evt, object data)
		{
			dispatched?.Invoke(evt, data);
			if (this.commands.TryGetValue(evt, out Type command))
			{
				EventCommand instance = (EventCommand)Activator.CreateInstance(command);
				this.Inject(instance);
				instance.Execute();
			}
			if (this.listeners.TryGetValue(evt, out List<Delegate> callbacks))
			{
				foreach (Delegate callback in callbacks.ToArray())
				{
					if (callback is EmptyCallback empty)
					{
						empty();
					}
					else
					{
						((EventCallback)callback)(new Event(data));
					}
				}
			}
		}

		public void AddListener(object evt, EventCallback callback) => this.Update(true, evt, callback);

		public void AddListener(object evt, EmptyCallback callback) => this.Update(true, evt, callback);

		public void RemoveListener(object evt, EventCallback callback) => this.Update(false, evt, callback);

		public void RemoveListener(object evt, EmptyCallback callback) => this.Update(false, evt, callback);

		public void UpdateListener(bool add, object evt, EventCallback callback) => this.Update(add, evt, callback);

		private void Update(bool add, object evt, Delegate callback)
		{
			if (!this.listeners.TryGetValue(evt, out List<Delegate> callbacks))
			{
				this.listeners[evt] = callbacks = new();
			}
			callbacks.Remove(callback);
			if (add)
			{
				callbacks.Add(callback);
			}
		}

		private class Event : IEvent
		{
			public Event(object data) => this.data = data;

			public object data { get; }
		}
	}
}
