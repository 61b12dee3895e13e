/*
 * Reflection helpers that find methods with a given return type and parameter types on a
 * MonoBehaviour or on all components of a GameObject. They can also find which component owns a
 * MethodInfo, and bind a parameterless method by component type name and method name. IsEqualTo
 * compares two lists element by element and in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Reflection;

public static class Extensions
{
    public static List<MethodInfo> GetMethods(this MonoBehaviour mb, Type returnType, Type[] paramTypes, BindingFlags flags)
    {
        // A null paramTypes matches only methods with no parameters; otherwise the count and every
        // type must match in the same order.
        return (
            from m in mb.GetType().GetMethods(flags)
            where m.ReturnType == returnType
            select new { m = m, Params = m.GetParameters() }
            into x 
            where paramTypes == null ? x.Params.Length == 0 : x.Params.Length == paramTypes.Length && (from p in x.Params select p.ParameterType).ToArray().IsEqualTo<Type>(paramTypes)
            select x.m
            ).ToList();
    }

    public static List<MethodInfo> GetMethods(this GameObject go, Type returnType, Type[] paramTypes, BindingFlags flags)
    {
        MonoBehaviour[] mbs = go.GetComponents<MonoBehaviour>();

        List<MethodInfo> mis = new List<MethodInfo>();

        foreach( MonoBehaviour mb in mbs )
        {
            mis.AddRange( mb.GetMethods( returnType, paramTypes, flags ));
        }
        return mis;
    }

    public static object GetMethodOwner(this GameObject go, MethodInfo mi)
    {
        if ( mi == null )
        {
            return null;
        }

        MonoBehaviour[] mbs = go.GetComponents<MonoBehaviour>();
        foreach (MonoBehaviour mb in mbs)
        {
            // The method is looked up again by name and parameter types on each component's type,
            // and the first component whose lookup equals mi is returned.
            MethodInfo m = mb.GetType().GetMethod(mi.Name, (from p in mi.GetParameters() select p.ParameterType).ToArray());
            if (mi.Equals(m))
            {
                return mb;
            }
        }
        return null;
    }

    public static void SetUpDelegate( this GameObject go, string methodName, string methodOwner, ref MethodInfo mi, ref object mo )
    {
        // An empty name or owner leaves mi and mo unchanged, so callers keep whatever values they
        // passed in.
        if ( methodName == string.Empty || methodOwner == string.Empty )
        {
            return;
        }

        MonoBehaviour[] mbs = go.GetComponents<MonoBehaviour>();

        foreach (MonoBehaviour mb in mbs)
        {
            // The owner is compared with Type.ToString, which is the full type name, so a type
            // inside a namespace must be given with that namespace.
            if (!mb.GetType().ToString().Equals(methodOwner))
            {
                continue;
            }

            // The empty type array makes this find only public methods with no parameters.
            MethodInfo m = mb.GetType().GetMethod(methodName, new Type[] { });

            if (m != null && methodName.Equals(m.Name))
            {
                mi = m;
                mo = mb;
                return;
            }
        }
    }

    public static bool IsEqualTo<T>(this IList<T> list, IList<T> other)
    {
        if( list.Count != other.Count )
        {
            return false;
        }

        int n = list.Count;

        for (int i = 0; i < n; i++)
        {
            if ( ! list[i].Equals(other[i]) )
            {
                return false;
            }
        }

        return true;
    }
}
