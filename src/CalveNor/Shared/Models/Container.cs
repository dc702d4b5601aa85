/*
 * Keeps one shared Container, built on the first read of instance, and two type-keyed
 * dictionaries, which its shown methods never read.
 */
using System;
using System.Collections.Generic;

namespace CalveNor.Shared.Models
{
	internal class Container
	{
		private static Container _instance;
		private Dictionary<Type, object> singletons;
		private Dictionary<Type, Type> singletonInterfaces;

		internal static Container instance
		{
			get
			{
				if (Container._instance == null)
					Container._instance = new Container();
				return Container._instance;
			}
		}
		
		internal void RegisterSingleton<T_Interface, T_Implementation>()
		{
		}
		
		internal T_Interface GetInstance<T_Interface>()
		{
			// Gives null for reference and interface types and a zeroed value for structs.
			return default(T_Interface);
		}

		/// <summary>
		/// Drops the singletons created so far.
		/// </summary>
		internal void Reset()
		{
			// singletonInterfaces is not cleared here.
			singletons = null;
		}
	}
}
