/*
 * Lazy lookup: Instance searches the scene for an active T whenever the cached static is null or
 * destroyed, and logs an error and returns null if none exists.
 */
using UnityEngine;

namespace PrideVex
{
	public class Singleton<T> : MonoBehaviour where T: MonoBehaviour
	{
		protected static T instance;

		public static T Instance
		{
			get 
			{
				if(instance == null)
				{
					instance = (T) FindObjectOfType(typeof(T));
					if (instance == null)
						Debug.LogError("An instance of " + typeof(T) + 
							" is needed in the scene, but there is none.");
				}
				return instance;
			}
		}
	}
}
