/*
 * Helpers for Unity scene objects: building hierarchy paths, walking and clearing children,
 * setting or fading alpha on whichever visual component a transform has, and spawning a prefab
 * instance drawn above other content. PlayPrefab uses UpdateLayerOrder to raise the sorting of the
 * instance's canvases, sorting groups and particle renderers. The Transform overload of SetAlpha
 * passes work on to the Graphic and SpriteRenderer overloads, and CrossFadeAlphaCo uses it each
 * frame. GetPrefabDuration reads particle system durations for a prefab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CalveNor.Shared.Models;
using UnityEngine;
using UnityEngine.UI;

namespace CalveNor.Shared.Utils
{
    public class GameObjectUtil
    {
        public static string GetPath(GameObject gameObject)
        {
            return GetPath(gameObject.transform);
        }

        /// <summary>
        /// Builds the path root-first by recursing up through the parents. For example, a Button
        /// under Panel under Canvas gives "Canvas/Panel/Button".
        /// </summary>
        internal static string GetPath(Transform transform)
        {
            var path = transform.name;

            if (transform.parent != null)
            {
                path = GetPath(transform.parent) + "/" + transform.name;
            }
            
            return path;
        }

        /// <summary>
        /// Lazy: children are read by index while the sequence is enumerated, so adding or
        /// reparenting children during a foreach changes what is visited.
        /// </summary>
        internal static IEnumerable<Transform> GetChildren(Transform transform)
        {
            for (var i = 0; i < transform.childCount; i++)
            {
                yield return transform.GetChild(i);
            }
        }
        
        /// <summary>
        /// Fills the given list, or a new one when none is passed, through Unity's List overload,
        /// which also includes the transform's own components.
        /// </summary>
        internal static List<T> GetComponentsInChildren<T>(Transform transform, [Optional] List<T> target) where T : Component
        {
            if (target == null)
            {
                target = new List<T>();
            }

            transform.GetComponentsInChildren(target);

            return target;
        }

        /// <summary>
        /// Destroy is deferred to the end of the frame, so right after this call the children are
        /// still present and childCount is unchanged.
        /// </summary>
        internal static void DeleteAllChildren(Transform transform)
        {
            for (var index = transform.childCount - 1; 0 <= index; index--)
            {
                UnityEngine.Object.Destroy(transform.GetChild(index).gameObject);
            }
        }

        public static void SetAlpha(Graphic graphic, float alpha)
        {
            // color is a struct returned by value, so it is copied, changed and assigned back;
            // setting the alpha directly on the property would not compile.
            var color = graphic.color;
            
            color.a = alpha;
            
            graphic.color = color;
        }

        internal static void SetAlpha(SpriteRenderer spriteRenderer, float alpha)
        {
            var color = spriteRenderer.color;
            
            color.a = alpha;
            
            spriteRenderer.color = color;
        }

        /// <summary>
        /// Tries Graphic, then SpriteRenderer, then ParticleSystem, and changes only the first one
        /// it finds. A transform with none of them is left as it is.
        /// </summary>
        internal static void SetAlpha(Transform transform, float alpha)
        {
            var graphic = transform.GetComponent<Graphic>();

            if (graphic != null)
            {
                GameObjectUtil.SetAlpha(graphic, alpha);
                return;
            }

            var spriteRenderer = transform.GetComponent<SpriteRenderer>();
            
            if (spriteRenderer != null)
            {
                GameObjectUtil.SetAlpha(spriteRenderer, alpha);
                return;
            }

            var particleSystem = transform.GetComponent<ParticleSystem>();
            
            if (particleSystem != null)
            {
                // Renderer.material gives the renderer its own material instance, so the tint
                // change stays off the shared material.
                var material = particleSystem.GetComponent<Renderer>().material;
                var color = material.GetColor("_TintColor");

                // Particle alpha is scaled by the cap, so an alpha of 1 gives a tint alpha of 0.5.
                color.a = alpha * PARTICLE_SYSTEM_ALPHA_CAP;

                material.SetColor("_TintColor", color);
            }
        }

        private static readonly float PARTICLE_SYSTEM_ALPHA_CAP = 0.5f;

        /// <summary>
        /// The visible alpha is the Graphic color alpha times the CanvasRenderer alpha. Pinning the
        /// color to 1 leaves the CanvasRenderer tween from from to to as the only factor, and that
        /// tween ignores the time scale.
        /// </summary>
        internal static void CrossFadeAlpha(Graphic graphic, float from, float to, float duration)
        {
            GameObjectUtil.SetAlpha(graphic, 1F);
            graphic.canvasRenderer.SetAlpha(from);
            graphic.CrossFadeAlpha(to, duration, true);
        }

        /// <summary>
        /// Must be started as a coroutine. Fades linearly on scaled Time.time: with a duration of 2
        /// and 0.5 elapsed, the alpha is from + 0.25 × (to − from). Lerp clamps past the end.
        /// </summary>
        internal static IEnumerator CrossFadeAlphaCo(Transform transform, float from, float to, float duration)
        {
            GameObjectUtil.SetAlpha(transform, from);

            var startTime = Time.time;
            var elapsed = 0F;

            while (elapsed < duration)
            {
                yield return null;

                elapsed = Time.time - startTime;
                GameObjectUtil.SetAlpha(transform, Mathf.Lerp(from, to, elapsed / duration));
            }

            // Also sets the target when a duration of zero or less skips the loop.
            GameObjectUtil.SetAlpha(transform, to);
        }

        /// <summary>
        /// Returns the longest main.duration among the particle systems on the object and its
        /// descendants, inactive ones included, or 0 when there are none. Start lifetimes and
        /// looping aren't taken into account.
        /// </summary>
        internal static float GetPrefabDuration(GameObject gameObject)
        {
            var maxDuration = 0F;

            var particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>(true);

            foreach (var particleSystem in particleSystems)
            {
                maxDuration = Mathf.Max(maxDuration, particleSystem.main.duration);
            }

            return maxDuration;
        }

        internal static GameObject PlayPrefab(GameObject gameObject, Transform parent)
        {
            var instance = GameObject.Instantiate(gameObject);
            // SetParent keeps the world position by default, so local position, rotation and scale
            // are reset below.
            instance.transform.SetParent(parent);

            // Raises the instance's sorting orders. The deepest order assigned is returned, but it
            // isn't used here.
            GameObjectUtil.UpdateLayerOrder(instance.transform, LayerPosition.topmost);
            
            var instanceTransform = instance.transform;

            instanceTransform.localPosition = Vector3.zero;
            instanceTransform.localRotation = Quaternion.identity;
            instanceTransform.localScale = Vector3.one;

            var animator = instance.GetComponent<Animator>();

            if (animator != null)
            {
                // Evaluating the Animator and sampling the Animation clip at time 0 put the
                // instance in its first pose at once rather than after the next update.
                animator.Update(0);
            }

            var animation = instance.GetComponent<Animation>();
            
            if (animation != null && animation.clip != null)
            {
                animation.clip.SampleAnimation(instance, 0);
            }

            var rectTransform = instance.GetComponent<RectTransform>();
            
            if (rectTransform != null)
            {
                rectTransform.localPosition = Vector3.zero;
                // Copies the size from the source prefab's RectTransform.
                rectTransform.sizeDelta = gameObject.GetComponent<RectTransform>().sizeDelta;
                rectTransform.localScale = Vector3.one;
            }

            return instance;
        }

        /// <summary>
        /// Gives topmostLayerOrder to this object's Canvas (layer "UI"), its SortingGroup and its
        /// particle renderer (layer "Particle"), and each deeper level one more, so siblings share
        /// an order. Passing 10 to a root with a child and a grandchild gives them 10, 11 and 12,
        /// and returns 12.
        /// </summary>
        internal static int UpdateLayerOrder(Transform transform, int topmostLayerOrder)
        {
            var maxLayerOrder = topmostLayerOrder;
            
            var canvas = transform.gameObject.GetComponent<Canvas>();

            if (canvas != null)
            {
                // overrideSorting lets a nested canvas use its own sortingOrder instead of its
                // parent's.
                canvas.overrideSorting = true;
                canvas.sortingLayerName = "UI";
                canvas.sortingOrder = topmostLayerOrder;
            }

            var sortingGroup = transform.gameObject.GetComponent<UnityEngine.Rendering.SortingGroup>();
            
            if (sortingGroup != null)
            {
                sortingGroup.sortingLayerName = "Particle";
                sortingGroup.sortingOrder = topmostLayerOrder;
            }

            var particleSystem = transform.gameObject.GetComponent<ParticleSystem>();
            
            if (particleSystem != null)
            {
                particleSystem.GetComponent<Renderer>().sortingLayerName = "Particle";
                particleSystem.GetComponent<Renderer>().sortingOrder = topmostLayerOrder;
            }

            foreach (Transform child in GameObjectUtil.GetChildren(transform))
            {
                var childMaxLayerOrder = GameObjectUtil.UpdateLayerOrder(child, topmostLayerOrder + 1);
                maxLayerOrder = Mathf.Max(maxLayerOrder, childMaxLayerOrder);
            }

            return maxLayerOrder;
        }

        /// <summary>
        /// Shows one of two objects and hides the other. Either may be null and is then skipped.
        /// </summary>
        internal static void ActivateIfElse(bool active, Transform activeTransform, Transform inactiveTransform)
        {
            if (activeTransform != null)
            {
                activeTransform.gameObject.SetActive(active);
            }

            if (inactiveTransform != null)
            {
                inactiveTransform.gameObject.SetActive(!active);
            }
        }
    }
}
