/*
 * Registry of toys by id, each holding a stored favourite flag; Find creates and loads a toy on
 * first lookup, and favourites are listed in the order toys were added.
 */
using CalveNor.Shared.Models;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CalveNor.Antistress.Models
{
    internal partial class Toy : CalveNor.Shared.Models.ModelBase
    {
        private const string FAVORITE_PREF = "favorite";

        private static Dictionary<string, Toy> toysById = new Dictionary<string, Toy>();
        private static List<Toy> orderedToys = new List<Toy>();

        internal bool favorite;

        internal string id => Key;

        /// <summary>
        /// The toy with this id, its stored favourite read.
        /// </summary>
        private Toy(string id)
        {
            storageId = id;
            Load();
        }

        internal static void Add(string id)
        {
            var toy = new Toy(id);
            // There is no duplicate check: a second Add for an id replaces the dictionary entry
            // but leaves both toys in orderedToys.
            toysById[id] = toy;
            orderedToys.Add(toy);
        }

        internal static Toy Find(string id)
        {
            if (toysById.TryGetValue(id, out var toy))
            {
                return toy;
            }
            else
            {
                Add(id);
                return toysById[id];
            }
        }

        internal static IEnumerable<Toy> FindAllFavorites()
        {
            // Lazy LINQ query, so the favourite flags are read when the result is enumerated, not
            // when this is called.
            return orderedToys.Where(t => t.favorite);
        }

        internal override void Load()
        {
            base.Load();
			favorite = CellarDoor.GetBool(FAVORITE_PREF + ":" + "" + ":" + id);
		}

		internal override void Save()
        {
            base.Save();
			CellarDoor.SetBool(FAVORITE_PREF + ":" + "" + ":" + id, favorite);
		}
    }
}
