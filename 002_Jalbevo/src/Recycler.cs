using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Jalbevo 
{

    /// <summary>
    /// 可回收类
    /// </summary>
    public class Recycler<T> where T:class
    {
        /// <summary>
        /// Statics belong to each closed generic type, so every T has its own queue and lock, and
        /// ListRecycler&lt;T&gt; shares Recycler&lt;List&lt;T&gt;&gt;'s queue.
        /// </summary>
        protected static object g_Locker = new object();
        /// <summary>
        /// 缓存队列
        /// </summary>
        protected static Queue<T> g_Queue = new Queue<T>();
        /// <summary>
        /// 给定参数，创建对象。如果池子中有对象，就读取对象，没有的话，就new一个新的对象
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static T New(params System.Object[] args)
        {
            T ret = Dequeue();
            if (ret == null)
            {
                // Args are used only here; a pooled object comes back as recycled, ignoring them.
                ret = (T)System.Activator.CreateInstance(typeof(T), args);
            }
            return ret;
        }
        /// <summary>
        /// 出队列，如果队列中有对象，就取出对象给上层调用
        /// </summary>
        /// <returns></returns>
        protected static T Dequeue()
        {
            // Null for a class type, so an empty queue makes New construct.
            T ret = default(T);
            lock (g_Locker)
            {
                // 如果对列中有对象，就拿出来使用
                if (g_Queue.Count > 0)
                {
                    ret = g_Queue.Dequeue();
                }
            }
            return ret;
        }
        /// <summary>
        /// 回收对象，回进缓存队列
        /// </summary>
        /// <param name="obj"></param>
        public static void Recycle(T obj)
        {
            Enqueue(obj);
        }
        /// <summary>
        /// 加入队列,回收对象进缓存
        /// </summary>
        /// <param name="obj"></param>
        protected static void Enqueue(T obj)
        {
            // Subclass instances are silently dropped, a null obj throws, and nothing stops one
            // object being queued twice.
            if (obj.GetType() != typeof(T)) return;
            lock (g_Locker)
            {
                g_Queue.Enqueue(obj);
            }
        }
    }

    /// <summary>
    /// 可回收的List基类
    /// </summary>
    public class ListRecycler<T> : Recycler<List<T>>
    {
        /// <summary>
        /// 读取一个对象，如果没有的话，创建一个新的。 添加参数array到读取的对象中
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        public static List<T> New(IEnumerable<T> array)
        {
            List<T> list = New();
            list.AddRange(array);
            return list;
        }

        public static new void Recycle(List<T> obj)
        {
            // Cleared before queuing, so every list handed out starts empty.
            obj.Clear();
            Enqueue(obj);
        }
    }

    /// <summary>
    /// 可回收的材质
    /// </summary>
    public class MaterialRecycler : Recycler<Material>
    {
        /// <summary>
        /// 使用一个材质创建一个新的材质，或者复制材质到队列中的材质，然后返回新的
        /// </summary>
        /// <param name="mat"></param>
        /// <returns></returns>
        public static Material New(Material mat)
        {
            Material ma = Dequeue();
            if (ma == null)
            {
                ma = new Material(mat);
            }
            else
            {
                // A reused material takes mat's shader and properties instead of being constructed again.
                ma.shader = mat.shader;
                ma.CopyPropertiesFromMaterial(mat);
            }
            return ma;
        }
    }


    public class ComponentRecycler<T> : Recycler<T> where T : MonoBehaviour
    {
        /// <summary>
        /// 如果缓存里有物体，就直接使用，否则克隆一个新物体，并将其父节点设置为空
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public static T New(T component)
        {
            // 取出队列中的对象
            T ret = Dequeue();
            // Unity's null check applies, so a component destroyed while queued yields a fresh
            // clone.
            if (ret == null)
            {
                // 如果没有，就克隆一个对象
                ret = Object.Instantiate(component);
            }

            // 设置父节点为空
            ret.transform.parent = null;
            // 可以被显示
            ret.gameObject.hideFlags &= ~HideFlags.HideInHierarchy;
            // A reused object is still inactive from Recycle; only a fresh clone keeps the
            // source's active state.
            return ret;
        }
        /// <summary>
        /// 回收：设置父节点为空， 设置不再显示层级树上 设置非active， 压入队列
        /// </summary>
        /// <param name="obj"></param>
        public static new void Recycle(T obj)
        {
            // Detaching keeps the pooled object alive when its old parent is destroyed.
            obj.transform.parent = null;
            obj.gameObject.hideFlags |= HideFlags.HideInHierarchy;
            obj.gameObject.SetActive(false);
            Enqueue(obj);
        }
    }

}
