/*
 * Routes named notifications to callbacks and keeps a separate name-to-delegate dictionary for
 * each of fifteen payload shapes: one, two or many strings; one or many ints, Vector2s or
 * Vector3s; a bool; one or many floats; and one, two or many objects. For every shape, AddListener
 * combines a callback into the multicast delegate stored under a name, RemoveListener takes it
 * out, and PostNotification invokes what is stored. C# overload resolution on the callback or
 * argument types picks the dictionary, so one name used with two shapes names two unrelated
 * events.
 */
using System.Collections.Generic;

public class StrEventManager
{
    /// <summary>
    /// Every dictionary maps an event name to one multicast delegate. Once all its callbacks are
    /// removed, a key remains with a null value, which each PostNotification checks for.
    /// </summary>
    private Dictionary<string, StrEventHandler> strEventDictionary;
    private Dictionary<string, Str2EventHandler> str2EventDictionary;
    private Dictionary<string, StrsEventHandler> strsEventDictionary;
    private Dictionary<string, IntEventHandler> intEventDictionary;
    private Dictionary<string, IntsEventHandler> intsEventDictionary;
    private Dictionary<string, Vector2EventHandler> vec2EventDictionary;
    private Dictionary<string, Vector2sEventHandler> vec2sEventDictionary;
    private Dictionary<string, Vector3EventHandler> vec3EventDictionary;
    private Dictionary<string, Vector3sEventHandler> vec3sEventDictionary;
    private Dictionary<string, BoolEventHandler> boolEventDictionary;
    private Dictionary<string, FloatEventHandler> floatEventDictionary;
    private Dictionary<string, FloatsEventHandler> floatsEventDictionary;
    private Dictionary<string, ObjectEventHandler> objEventDictionary;
    private Dictionary<string, Object2EventHandler> obj2EventDictionary;
    private Dictionary<string, ObjectsEventHandler> objsEventDictionary;

    /// <summary>
    /// Creates all fifteen dictionaries up front; every method uses them without a null check, so
    /// they exist for the manager's whole life.
    /// </summary>
    public StrEventManager()
    {
        strEventDictionary = new Dictionary<string, StrEventHandler>();
        str2EventDictionary = new Dictionary<string, Str2EventHandler>();
        strsEventDictionary = new Dictionary<string, StrsEventHandler>();
        intEventDictionary = new Dictionary<string, IntEventHandler>();
        intsEventDictionary = new Dictionary<string, IntsEventHandler>();
        vec2EventDictionary = new Dictionary<string, Vector2EventHandler>();
        vec2sEventDictionary = new Dictionary<string, Vector2sEventHandler>();
        vec3EventDictionary = new Dictionary<string, Vector3EventHandler>();
        vec3sEventDictionary = new Dictionary<string, Vector3sEventHandler>();
        boolEventDictionary = new Dictionary<string, BoolEventHandler>();
        floatEventDictionary = new Dictionary<string, FloatEventHandler>();
        floatsEventDictionary = new Dictionary<string, FloatsEventHandler>();
        objEventDictionary = new Dictionary<string, ObjectEventHandler>();
        obj2EventDictionary = new Dictionary<string, Object2EventHandler>();
        objsEventDictionary = new Dictionary<string, ObjectsEventHandler>();
    }

    /// <summary>
    /// Every handler gets the sender passed to PostNotification first, then the payload.
    /// </summary>
    public delegate void StrEventHandler(object sender, string args0);
    public delegate void Str2EventHandler(object sender, string args0, string args1);
    /// <summary>
    /// Through params a caller may list strings or pass an array; the handler always receives one
    /// array.
    /// </summary>
    public delegate void StrsEventHandler(object sender, params string[] args);

    public delegate void IntEventHandler(object sender, int arg0);
    public delegate void IntsEventHandler(object sender, params int[] args);

    /// <summary>
    /// Unity vector types are written in full because the file imports only
    /// System.Collections.Generic.
    /// </summary>
    public delegate void Vector2EventHandler(object sender, UnityEngine.Vector2 arg0);
    public delegate void Vector2sEventHandler(object sender, params UnityEngine.Vector2[] args);

    public delegate void Vector3EventHandler(object sender, UnityEngine.Vector3 arg0);
    public delegate void Vector3sEventHandler(object sender, params UnityEngine.Vector3[] args);

    public delegate void BoolEventHandler(object sender, bool arg0);

    public delegate void FloatEventHandler(object sender, float arg0);
    public delegate void FloatsEventHandler(object sender, params float[] args);

    /// <summary>
    /// Object shapes take any payload, so handlers must cast; value types arrive boxed.
    /// </summary>
    public delegate void ObjectEventHandler(object sender, object arg0);
    public delegate void Object2EventHandler(object sender, object arg0, object arg1);
    public delegate void ObjectsEventHandler(object sender, params object[] args);

    /// <summary>
    /// Appends callback to the list under eventName and creates the entry on first use.
    /// Delegate.Combine keeps duplicates, so adding one method twice makes it run twice per post.
    /// </summary>
    public void AddListener(string eventName, StrEventHandler callback)
    {
        // The indexer would throw KeyNotFoundException for a new name, hence this check.
        if (this.strEventDictionary.ContainsKey(eventName))
        {
            // Combine returns the base Delegate type, so the cast back is needed; combining onto a
            // null value just yields callback.
            this.strEventDictionary[eventName] = (StrEventHandler)System.Delegate.Combine(this.strEventDictionary[eventName], callback);
        }
        else
        {
            // Dictionary.Add throws on an existing key, which is why it runs only in this branch.
            this.strEventDictionary.Add(eventName, callback);
        }
    }

    /// <summary>
    /// Removes the last occurrence of callback; an unknown name or a callback never added changes
    /// nothing. Removing the final callback leaves a null value under the key.
    /// </summary>
    public void RemoveListener(string eventName, StrEventHandler callback)
    {
        if (this.strEventDictionary.ContainsKey(eventName))
        {
            this.strEventDictionary[eventName] = (StrEventHandler)System.Delegate.Remove(this.strEventDictionary[eventName], callback);
        }
    }

    /// <summary>
    /// Runs each callback under eventName in the order added, synchronously. An unknown name or an
    /// emptied list does nothing; an exception in one callback stops the later ones and reaches the
    /// caller.
    /// </summary>
    public void PostNotification(string eventName, object sender, string args0)
    {
        // The null test covers keys that RemoveListener emptied.
        if (this.strEventDictionary.ContainsKey(eventName) && null != this.strEventDictionary[eventName])
        {
            this.strEventDictionary[eventName](sender, args0);
        }
    }




    /// <summary>
    /// Same combine-or-add step, but into str2EventDictionary, whose names are separate from the
    /// single-string ones.
    /// </summary>
    public void AddListener(string eventName, Str2EventHandler callback)
    {
        if (this.str2EventDictionary.ContainsKey(eventName))
        {
            this.str2EventDictionary[eventName] = (Str2EventHandler)System.Delegate.Combine(this.str2EventDictionary[eventName], callback);
        }
        else
        {
            this.str2EventDictionary.Add(eventName, callback);
        }
    }

    /// <summary>
    /// Delegate.Remove on a list that does not contain callback returns that list unchanged.
    /// </summary>
    public void RemoveListener(string eventName, Str2EventHandler callback)
    {
        if (this.str2EventDictionary.ContainsKey(eventName))
        {
            this.str2EventDictionary[eventName] = (Str2EventHandler)System.Delegate.Remove(this.str2EventDictionary[eventName], callback);
        }
    }

    /// <summary>
    /// PostNotification("x", this, "a", "b") lands here rather than in the params-string or
    /// two-object overloads, because string beats object and a normal form beats an expanded params
    /// form.
    /// </summary>
    public void PostNotification(string eventName, object sender, string args0, string args1)
    {
        if (this.str2EventDictionary.ContainsKey(eventName) && null != this.str2EventDictionary[eventName])
        {
            this.str2EventDictionary[eventName](sender, args0, args1);
        }
    }



    /// <summary>
    /// Registers a handler that receives every string argument as one array.
    /// </summary>
    public void AddListener(string eventName, StrsEventHandler callback)
    {
        if (this.strsEventDictionary.ContainsKey(eventName))
        {
            this.strsEventDictionary[eventName] = (StrsEventHandler)System.Delegate.Combine(this.strsEventDictionary[eventName], callback);
        }
        else
        {
            this.strsEventDictionary.Add(eventName, callback);
        }
    }

    /// <summary>
    /// Removal matches delegates by target and method, so a second lambda with the same body is a
    /// different method and will not remove the one added.
    /// </summary>
    public void RemoveListener(string eventName, StrsEventHandler callback)
    {
        if (this.strsEventDictionary.ContainsKey(eventName))
        {
            this.strsEventDictionary[eventName] = (StrsEventHandler)System.Delegate.Remove(this.strsEventDictionary[eventName], callback);
        }
    }

    /// <summary>
    /// Three or more strings, or an explicit string array, end up here; handlers added for the one-
    /// or two-string shapes under the same name are not called.
    /// </summary>
    public void PostNotification(string eventName, object sender, params string[] args)
    {
        if (this.strsEventDictionary.ContainsKey(eventName) && null != this.strsEventDictionary[eventName])
        {
            this.strsEventDictionary[eventName](sender, args);
        }
    }




    /// <summary>
    /// Integer listeners are kept apart from float ones even when the name matches.
    /// </summary>
    public void AddListener(string eventName, IntEventHandler callback)
    {
        if (this.intEventDictionary.ContainsKey(eventName))
        {
            this.intEventDictionary[eventName] = (IntEventHandler)System.Delegate.Combine(this.intEventDictionary[eventName], callback);
        }
        else
        {
            this.intEventDictionary.Add(eventName, callback);
        }
    }

    /// <summary>
    /// Removing a callback that was added twice drops only one copy; the other still runs on each
    /// post.
    /// </summary>
    public void RemoveListener(string eventName, IntEventHandler callback)
    {
        if (this.intEventDictionary.ContainsKey(eventName))
        {
            this.intEventDictionary[eventName] = (IntEventHandler)System.Delegate.Remove(this.intEventDictionary[eventName], callback);
        }
    }

    /// <summary>
    /// An int argument such as 5 picks this overload exactly. An enum value has no implicit int
    /// conversion, so unless it is cast it goes to the single-object overload instead.
    /// </summary>
    public void PostNotification(string eventName, object sender, int arg0)
    {
        if (this.intEventDictionary.ContainsKey(eventName) && null != this.intEventDictionary[eventName])
        {
            this.intEventDictionary[eventName](sender, arg0);
        }
    }



    /// <summary>
    /// Handlers here receive the whole int array, which is empty if a caller passes an empty array
    /// explicitly.
    /// </summary>
    public void AddListener(string eventName, IntsEventHandler callback)
    {
        if (this.intsEventDictionary.ContainsKey(eventName))
        {
            this.intsEventDictionary[eventName] = (IntsEventHandler)System.Delegate.Combine(this.intsEventDictionary[eventName], callback);
        }
        else
        {
            this.intsEventDictionary.Add(eventName, callback);
        }
    }

    public void RemoveListener(string eventName, IntsEventHandler callback)
    {
        if (this.intsEventDictionary.ContainsKey(eventName))
        {
            this.intsEventDictionary[eventName] = (IntsEventHandler)System.Delegate.Remove(this.intsEventDictionary[eventName], callback);
        }
    }

    /// <summary>
    /// Any two or more int arguments land here, e.g. ("x", this, 1, 2, 3) gives args {1, 2, 3}:
    /// identity conversions to int beat the boxing that the two-object overload would need.
    /// </summary>
    public void PostNotification(string eventName, object sender, params int[] args)
    {
        if (this.intsEventDictionary.ContainsKey(eventName) && null != this.intsEventDictionary[eventName])
        {
            this.intsEventDictionary[eventName](sender, args);
        }
    }




    /// <summary>
    /// Vector2 listeners form their own set of names, apart from Vector3 ones.
    /// </summary>
    public void AddListener(string eventName, Vector2EventHandler callback)
    {
        if (this.vec2EventDictionary.ContainsKey(eventName))
        {
            this.vec2EventDictionary[eventName] = (Vector2EventHandler)System.Delegate.Combine(this.vec2EventDictionary[eventName], callback);
        }
        else
        {
            this.vec2EventDictionary.Add(eventName, callback);
        }
    }

    public void RemoveListener(string eventName, Vector2EventHandler callback)
    {
        if (this.vec2EventDictionary.ContainsKey(eventName))
        {
            this.vec2EventDictionary[eventName] = (Vector2EventHandler)System.Delegate.Remove(this.vec2EventDictionary[eventName], callback);
        }
    }

    /// <summary>
    /// Unity converts Vector2 and Vector3 implicitly both ways, so the static type of the argument
    /// decides the overload: a Vector3 variable reaches Vector3 listeners, never these.
    /// </summary>
    public void PostNotification(string eventName, object sender, UnityEngine.Vector2 arg0)
    {
        if (this.vec2EventDictionary.ContainsKey(eventName) && null != this.vec2EventDictionary[eventName])
        {
            this.vec2EventDictionary[eventName](sender, arg0);
        }
    }


    /// <summary>
    /// Handlers here get every Vector2 argument in one array.
    /// </summary>
    public void AddListener(string eventName, Vector2sEventHandler callback)
    {
        if (this.vec2sEventDictionary.ContainsKey(eventName))
        {
            this.vec2sEventDictionary[eventName] = (Vector2sEventHandler)System.Delegate.Combine(this.vec2sEventDictionary[eventName], callback);
        }
        else
        {
            this.vec2sEventDictionary.Add(eventName, callback);
        }
    }

    /// <summary>
    /// Callbacks are compared by target and method, so removing a handler bound to a different
    /// object instance leaves this one in place.
    /// </summary>
    public void RemoveListener(string eventName, Vector2sEventHandler callback)
    {
        if (this.vec2sEventDictionary.ContainsKey(eventName))
        {
            this.vec2sEventDictionary[eventName] = (Vector2sEventHandler)System.Delegate.Remove(this.vec2sEventDictionary[eventName], callback);
        }
    }

    /// <summary>
    /// Two or more Vector2 arguments come here, since identity conversions beat the boxing the
    /// two-object overload would need.
    /// </summary>
    public void PostNotification(string eventName, object sender, params UnityEngine.Vector2[] args)
    {
        if (this.vec2sEventDictionary.ContainsKey(eventName) && null != this.vec2sEventDictionary[eventName])
        {
            this.vec2sEventDictionary[eventName](sender, args);
        }
    }

    public void AddListener(string eventName, Vector3EventHandler callback)
    {
        if (this.vec3EventDictionary.ContainsKey(eventName))
        {
            this.vec3EventDictionary[eventName] = (Vector3EventHandler)System.Delegate.Combine(this.vec3EventDictionary[eventName], callback);
        }
        else
        {
            this.vec3EventDictionary.Add(eventName, callback);
        }
    }

    public void RemoveListener(string eventName, Vector3EventHandler callback)
    {
        if (this.vec3EventDictionary.ContainsKey(eventName))
        {
            this.vec3EventDictionary[eventName] = (Vector3EventHandler)System.Delegate.Remove(this.vec3EventDictionary[eventName], callback);
        }
    }

    public void PostNotification(string eventName, object sender, UnityEngine.Vector3 arg0)
    {
        if (this.vec3EventDictionary.ContainsKey(eventName) && null != this.vec3EventDictionary[eventName])
        {
            this.vec3EventDictionary[eventName](sender, arg0);
        }
    }

    /// <summary>
    /// Handlers receive all Vector3 arguments as one array.
    /// </summary>
    public void AddListener(string eventName, Vector3sEventHandler callback)
    {
        if (this.vec3sEventDictionary.ContainsKey(eventName))
        {
            this.vec3sEventDictionary[eventName] = (Vector3sEventHandler)System.Delegate.Combine(this.vec3sEventDictionary[eventName], callback);
        }
        else
        {
            this.vec3sEventDictionary.Add(eventName, callback);
        }
    }

    public void RemoveListener(string eventName, Vector3sEventHandler callback)
    {
        if (this.vec3sEventDictionary.ContainsKey(eventName))
        {
            this.vec3sEventDictionary[eventName] = (Vector3sEventHandler)System.Delegate.Remove(this.vec3sEventDictionary[eventName], callback);
        }
    }

    /// <summary>
    /// Two or more Vector3 arguments resolve here by the same identity-over-boxing rule as the int
    /// array shape.
    /// </summary>
    public void PostNotification(string eventName, object sender, params UnityEngine.Vector3[] args)
    {
        if (this.vec3sEventDictionary.ContainsKey(eventName) && null != this.vec3sEventDictionary[eventName])
        {
            this.vec3sEventDictionary[eventName](sender, args);
        }
    }




    /// <summary>
    /// Bool listeners are the only single-value shape without an array variant.
    /// </summary>
    public void AddListener(string eventName, BoolEventHandler callback)
    {
        if (this.boolEventDictionary.ContainsKey(eventName))
        {
            this.boolEventDictionary[eventName] = (BoolEventHandler)System.Delegate.Combine(this.boolEventDictionary[eventName], callback);
        }
        else
        {
            this.boolEventDictionary.Add(eventName, callback);
        }
    }

    public void RemoveListener(string eventName, BoolEventHandler callback)
    {
        if (this.boolEventDictionary.ContainsKey(eventName))
        {
            this.boolEventDictionary[eventName] = (BoolEventHandler)System.Delegate.Remove(this.boolEventDictionary[eventName], callback);
        }
    }

    /// <summary>
    /// A bool argument picks this overload; two bools go to the two-object overload, and three or
    /// more go to the object array one.
    /// </summary>
    public void PostNotification(string eventName, object sender, bool arg0)
    {
        if (this.boolEventDictionary.ContainsKey(eventName) && null != this.boolEventDictionary[eventName])
        {
            this.boolEventDictionary[eventName](sender, arg0);
        }
    }




    public void AddListener(string eventName, FloatEventHandler callback)
    {
        if (this.floatEventDictionary.ContainsKey(eventName))
        {
            this.floatEventDictionary[eventName] = (FloatEventHandler)System.Delegate.Combine(this.floatEventDictionary[eventName], callback);
        }
        else
        {
            this.floatEventDictionary.Add(eventName, callback);
        }
    }

    public void RemoveListener(string eventName, FloatEventHandler callback)
    {
        if (this.floatEventDictionary.ContainsKey(eventName))
        {
            this.floatEventDictionary[eventName] = (FloatEventHandler)System.Delegate.Remove(this.floatEventDictionary[eventName], callback);
        }
    }

    /// <summary>
    /// A double literal such as 1.5 has no implicit conversion to float, so it lands in the
    /// single-object overload, and an int lands in the int overload. Write 1.5f to reach these
    /// listeners.
    /// </summary>
    public void PostNotification(string eventName, object sender, float arg0)
    {
        if (this.floatEventDictionary.ContainsKey(eventName) && null != this.floatEventDictionary[eventName])
        {
            this.floatEventDictionary[eventName](sender, arg0);
        }
    }


    /// <summary>
    /// Handlers get every float argument in one array.
    /// </summary>
    public void AddListener(string eventName, FloatsEventHandler callback)
    {
        if (this.floatsEventDictionary.ContainsKey(eventName))
        {
            this.floatsEventDictionary[eventName] = (FloatsEventHandler)System.Delegate.Combine(this.floatsEventDictionary[eventName], callback);
        }
        else
        {
            this.floatsEventDictionary.Add(eventName, callback);
        }
    }

    public void RemoveListener(string eventName, FloatsEventHandler callback)
    {
        if (this.floatsEventDictionary.ContainsKey(eventName))
        {
            this.floatsEventDictionary[eventName] = (FloatsEventHandler)System.Delegate.Remove(this.floatsEventDictionary[eventName], callback);
        }
    }

    /// <summary>
    /// Two or more float arguments, e.g. 1f, 2f giving args {1f, 2f}, come here; mixing in a double
    /// sends the call to the object overloads.
    /// </summary>
    public void PostNotification(string eventName, object sender, params float[] args)
    {
        if (this.floatsEventDictionary.ContainsKey(eventName) && null != this.floatsEventDictionary[eventName])
        {
            this.floatsEventDictionary[eventName](sender, args);
        }
    }




    /// <summary>
    /// Single-object listeners also receive payloads whose type has no overload of its own, such as
    /// enums, doubles or any class instance.
    /// </summary>
    public void AddListener(string eventName, ObjectEventHandler callback)
    {
        if (this.objEventDictionary.ContainsKey(eventName))
        {
            this.objEventDictionary[eventName] = (ObjectEventHandler)System.Delegate.Combine(this.objEventDictionary[eventName], callback);
        }
        else
        {
            this.objEventDictionary.Add(eventName, callback);
        }
    }

    public void RemoveListener(string eventName, ObjectEventHandler callback)
    {
        if (this.objEventDictionary.ContainsKey(eventName))
        {
            this.objEventDictionary[eventName] = (ObjectEventHandler)System.Delegate.Remove(this.objEventDictionary[eventName], callback);
        }
    }

    /// <summary>
    /// Any argument without an exact-typed overload, such as an enum or a double, arrives here
    /// boxed, so handlers must cast it back.
    /// </summary>
    public void PostNotification(string eventName, object sender, object arg0)
    {
        if (this.objEventDictionary.ContainsKey(eventName) && null != this.objEventDictionary[eventName])
        {
            this.objEventDictionary[eventName](sender, arg0);
        }
    }



    /// <summary>
    /// Both payload values are handed over as object; handlers cast each one.
    /// </summary>
    public void AddListener(string eventName, Object2EventHandler callback)
    {
        if (this.obj2EventDictionary.ContainsKey(eventName))
        {
            this.obj2EventDictionary[eventName] = (Object2EventHandler)System.Delegate.Combine(this.obj2EventDictionary[eventName], callback);
        }
        else
        {
            this.obj2EventDictionary.Add(eventName, callback);
        }
    }

    public void RemoveListener(string eventName, Object2EventHandler callback)
    {
        if (this.obj2EventDictionary.ContainsKey(eventName))
        {
            this.obj2EventDictionary[eventName] = (Object2EventHandler)System.Delegate.Remove(this.obj2EventDictionary[eventName], callback);
        }
    }

    /// <summary>
    /// A mixed pair such as (1, "a") lands here: the object array overload needs the same
    /// conversions but only in expanded form, so this normal form wins.
    /// </summary>
    public void PostNotification(string eventName, object sender, object arg0, object arg1)
    {
        if (this.obj2EventDictionary.ContainsKey(eventName) && null != this.obj2EventDictionary[eventName])
        {
            this.obj2EventDictionary[eventName](sender, arg0, arg1);
        }
    }


    /// <summary>
    /// Catch-all for three or more mixed arguments; handlers receive them in one object array.
    /// </summary>
    public void AddListener(string eventName, ObjectsEventHandler callback)
    {
        if (this.objsEventDictionary.ContainsKey(eventName))
        {
            this.objsEventDictionary[eventName] = (ObjectsEventHandler)System.Delegate.Combine(this.objsEventDictionary[eventName], callback);
        }
        else
        {
            this.objsEventDictionary.Add(eventName, callback);
        }
    }

    /// <summary>
    /// Removing from an unregistered name is a no-op, as with every other shape.
    /// </summary>
    public void RemoveListener(string eventName, ObjectsEventHandler callback)
    {
        if (this.objsEventDictionary.ContainsKey(eventName))
        {
            this.objsEventDictionary[eventName] = (ObjectsEventHandler)System.Delegate.Remove(this.objsEventDictionary[eventName], callback);
        }
    }

    /// <summary>
    /// ("x", this, 1, "a", true) ends here with args {1, "a", true}, with the int and bool boxed;
    /// passing an object array directly hands over that same array.
    /// </summary>
    public void PostNotification(string eventName, object sender, params object[] args)
    {
        if (this.objsEventDictionary.ContainsKey(eventName) && null != this.objsEventDictionary[eventName])
        {
            this.objsEventDictionary[eventName](sender, args);
        }
    }
}
