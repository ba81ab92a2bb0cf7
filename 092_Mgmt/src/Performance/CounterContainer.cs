/*
 * Maps attribute-decorated classes onto Windows performance counter categories and keeps the live
 * counter objects in process-wide static dictionaries. A class carries CounterCategoryAttribute
 * for its category and CounterUnitAttribute on public PerformanceCounter fields, one per counter.
 * Register creates the system category when needed and, for single-instance categories, fills one
 * object at once. Multi-instance types get only an empty map at registration, and each named
 * instance is filled later by CreatePerformanceObjectInstance, so Register must run first. Resolve
 * returns stored objects, while RemovePerformanceObjectInstance and UnRegister remove entries from
 * both the system and the maps.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace Performance
{
    /// <summary>
    /// Container class provide the management functionality of performance counter
    /// </summary>
    public class CounterContainer
    {
        #region Fields

        /// <summary>
        /// Stores the single instance classes
        /// </summary>
        private static ConcurrentDictionary<Type, object> _singleInstanceCategoryDic = new ConcurrentDictionary<Type, object>();

        /// <summary>
        /// Stores the multi instance classes
        /// </summary>
        private static ConcurrentDictionary<Type, ConcurrentDictionary<string, object>> _multiInstanceCategoryDic = new ConcurrentDictionary<Type, ConcurrentDictionary<string, object>>();

        #endregion

        /// <summary>
        /// Register into the container
        /// </summary>
        public static void Register<T>(bool forceRecreateCounterCategory = false) where T : class, new()
        {
            // Delegates to the out overload and drops the created object. A single-instance object
            // can still be fetched later through Resolve<T>().
            T instance;
            Register(out instance, forceRecreateCounterCategory);
        }

        /// <summary>
        /// Register into the container
        /// </summary>
        public static void Register<T>(out T instance, bool forceRecreateCounterCategory = false) where T : class, new()
        {
            // Stays null for categories that are not single-instance. A single-instance category
            // gets a new object even when T was already registered; TryAdd then keeps the earlier
            // object, and Resolve<T>() returns that one.
            instance = null;

            // Get attribute
            var categoryAttr = getCategoryAttribute<T>();
            
            // The name, help text and instance type all come from T's CounterCategoryAttribute. An
            // undecorated T has already thrown AttributeNotAttachedException, before any change to
            // the system.
            string categoryName = categoryAttr.Name;
            string categoryHelp = categoryAttr.Help;
            PerformanceCounterCategoryType categoryCategoryType = categoryAttr.Type;

            // Determine whether the counter category is already there
            var exists = PerformanceCounterCategory.Exists(categoryName);

            // An existing category is reused unchanged unless recreation is forced, so counter
            // fields added to T later are only created when forceRecreateCounterCategory is true.
            if (exists)
            {
                //If flagged to re-create, then first delete the old ones, then re-create new ones
                if (forceRecreateCounterCategory)
                {
                    // Deleting removes the category from the system along with all its counters
                    // and instances. Resetting exists sends control into the creation branch
                    // below.
                    PerformanceCounterCategory.Delete(categoryName);
                    exists = false;
                }
            }

            // Re-create it
            if (!exists)
            {
                // Counters cannot be added to an existing category, so every counter is gathered
                // here and passed to the system in one Create call.
                var counterCreationDataCollection = new CounterCreationDataCollection();

                // GetFields returns only public fields, so attributes on non-public fields never
                // produce counters.
                var fields = typeof(T).GetFields();

                // Sorting by field name makes the creation order independent of reflection order,
                // which the runtime does not guarantee.
                var fieldOrdered =
                    from f in fields
                    orderby f.Name
                    select f;

                // Set the attributes
                foreach (var field in fieldOrdered)
                {
                    // Get custom attributes
                    var customAttrs = field.GetCustomAttributes(typeof(CounterUnitAttribute), false);
                    // Any public field with the attribute is included here, whatever its type.
                    // AllowMultiple is false, so each field yields at most one entry.
                    foreach (CounterUnitAttribute customAttr in customAttrs)
                    {
                        var counterCreationData = new CounterCreationData();

                        counterCreationData.CounterName = customAttr.Name;
                        counterCreationData.CounterHelp = customAttr.Help;
                        counterCreationData.CounterType = customAttr.Type;

                        counterCreationDataCollection.Add(counterCreationData);
                    }
                }

                // Create fails when the category already exists, which the checks above rule out.
                // Creating a category generally needs administrative rights.
                PerformanceCounterCategory.Create(categoryName, categoryHelp, categoryCategoryType, counterCreationDataCollection);
            }

            // Add into dictionary
            if (categoryCategoryType == PerformanceCounterCategoryType.SingleInstance)
            {

                // Create the single instance
                instance = createPerformanceObjectInstance<T>("");

                // Add into the dictionary
                _singleInstanceCategoryDic.TryAdd(typeof(T), instance);
            }
            else
            {
                // Every type other than SingleInstance only gets an empty instance map here.
                // TryAdd keeps an existing map, and its instances, when T is registered again.
                _multiInstanceCategoryDic.TryAdd(typeof(T), new ConcurrentDictionary<string, object>());
            }
        }

        /// <summary>
        /// Remove certain performance counter category from the System
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public static void UnRegister<T>() where T : class, new()
        {
            // Get attribute
            var categoryAttr = getCategoryAttribute<T>();

            // The category must exist in the system. If it does not, the exception below is thrown
            // and the container maps are left as they were.
            string categoryName = categoryAttr.Name;
            PerformanceCounterCategoryType categoryCategoryType = categoryAttr.Type;

            var exists = PerformanceCounterCategory.Exists(categoryName);

            // Mass delete
            if (exists)
            {
                // The system category is deleted first, and the map entry is dropped after it.
                PerformanceCounterCategory.Delete(categoryName);

                // The attribute's type picks the map to clean. TryRemove simply returns false if T
                // was never registered in the container.
                if (categoryCategoryType == PerformanceCounterCategoryType.SingleInstance)
                {
                    object instance;
                    _singleInstanceCategoryDic.TryRemove(typeof(T), out instance);
                }
                else
                {
                    ConcurrentDictionary<string, object> subDic;
                    _multiInstanceCategoryDic.TryRemove(typeof(T), out subDic);
                }
            }
            else
            {
                throw new CategoryNotExistsInSystemException(string.Format("计数器集{0}未注册的系统中。", categoryName));
            }
        }

        /// <summary>
        /// Convenience overload that discards the new object and always resets writable counters to
        /// zero.
        /// </summary>
        public static void CreatePerformanceObjectInstance<T>(string instanceName) where T : class,new()
        {
            T instance;
            CreatePerformanceObjectInstance(instanceName, out instance);
        }

        /// <summary>
        /// Builds an object for a named instance of a multi-instance category that
        /// Register&lt;T&gt; has already set up. An unregistered T throws
        /// CategoryNotRegisteredInContainerException. Setting resetValue to false keeps current raw
        /// values; it matters only for writable counters.
        /// </summary>
        public static void CreatePerformanceObjectInstance<T>(string instanceName, out T instance, bool resetValue = true) where T : class,new()
        {
            instance = null;

            var type = typeof(T);

            ConcurrentDictionary<string, object> subDic;

            if (_multiInstanceCategoryDic.TryGetValue(type, out subDic))
            {
                // Counters are opened before the map is checked for the name, so with resetValue
                // true an instance that already exists is also reset to zero.
                instance = createPerformanceObjectInstance<T>(instanceName, resetValue);

                // For a duplicate name, TryAdd keeps the stored object, so the out parameter and
                // Resolve<T>(instanceName) then hold different objects for the same instance.
                subDic.TryAdd(instanceName, instance);
            }
            else
            {
                string msg = string.Format("计数器集封装类{0}尚未在CounterContainer中注册，请先调用Register方法进行注册", type);
                throw new CategoryNotRegisteredInContainerException(msg);
            }
        }

        /// <summary>
        /// Removes a named instance from the system and from the container. T must be registered,
        /// or CategoryNotRegisteredInContainerException is thrown.
        /// </summary>
        public static void RemovePerformanceObjectInstance<T>(string instanceName) where T : class,new()
        {
            var type = typeof(T);

            ConcurrentDictionary<string, object> subDic;

            if (_multiInstanceCategoryDic.TryGetValue(type, out subDic))
            {
                // A tracked instance is removed through its own counter objects, and its map entry
                // is dropped afterwards.
                if (subDic.ContainsKey(instanceName))
                {
                    var categoryInfo = subDic[instanceName] as T;
                    removePerformanceObjectInstance(categoryInfo, instanceName);

                    object val;
                    subDic.TryRemove(instanceName, out val);
                }
                else
                {
                    // Determine whether the instance is exist in the category

                    var categoryAttr = getCategoryAttribute<T>();

                    // An instance the container does not track is looked up in the system
                    // directly, so it can still be removed.
                    string categoryName = categoryAttr.Name;

                    var exists = PerformanceCounterCategory.InstanceExists(instanceName, categoryName);

                    if (exists)
                    {
                        var perfCategory = new PerformanceCounterCategory(categoryName);

                        var counters = perfCategory.GetCounters(instanceName);

                        // One counter is enough, because RemoveInstance deletes the instance from
                        // the whole category.
                        var counter = counters.Where(c => c.InstanceName == instanceName).FirstOrDefault();

                        if (counter != null)
                        {
                            // RemoveInstance needs a writable counter, and counters from
                            // GetCounters are read-only, so ReadOnly is cleared first.
                            counter.ReadOnly = false;
                            counter.RemoveInstance();
                        }
                    }
                }
            }
            else
            {
                string msg = string.Format("计数器集封装类{0}尚未在CounterContainer中注册，请先调用Register方法进行注册", type);
                throw new CategoryNotRegisteredInContainerException(msg);
            }
        }

        /// <summary>
        /// 获取存储在容器中，相应的计数器集的实例。
        /// </summary>
        public static T Resolve<T>() where T : class
        {
            // Looks only in the single-instance map, and returns null when T is not there.
            // Multi-instance types need the overload that takes an instance name.
            var type = typeof(T);

            object val;

            if (_singleInstanceCategoryDic.TryGetValue(type, out val))
            {
                return val as T;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取存储在容器中，相应的计数器集的实例。
        /// </summary>
        public static T Resolve<T>(string instanceName) where T : class
        {
            // Returns null both when T has no instance map and when the name was never created, so
            // a null alone does not say which step is missing.
            var type = typeof(T);

            ConcurrentDictionary<string, object> subDic;

            if (_multiInstanceCategoryDic.TryGetValue(type, out subDic))
            {
                object val;

                if (subDic.TryGetValue(instanceName, out val))
                {
                    return val as T;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Check whether the counter category is registered in the container
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static bool IsRegisteredInContainer<T>() where T : class, new()
        {
            // The attribute's declared type picks the map to check, so an undecorated T throws
            // AttributeNotAttachedException instead of returning false.
            var categoryAttr = getCategoryAttribute<T>();

            var categoryType = categoryAttr.Type;

            // Both concurrent dictionaries implement the non-generic IDictionary, so one Contains
            // call serves either map.
            System.Collections.IDictionary dic;

            if (categoryType == PerformanceCounterCategoryType.MultiInstance)
            {
                dic = _multiInstanceCategoryDic;
            }
            else
            {
                dic = _singleInstanceCategoryDic;
            }

            return dic.Contains(typeof(T));
        }

        #region Local Methods

        /// <summary>
        /// Create new instance of the PerformanceObject
        /// </summary>
        private static T createPerformanceObjectInstance<T>(string instanceName = "", bool resetValue = true) where T : class, new()
        {
            // Create new instance
            var instance = new T();

            // Get custom attributes
            var categoryAttr = getCategoryAttribute<T>();
            // The new() constraint supplies the empty object, and its counters are bound to the
            // category named by T's attribute.
            string categoryName = categoryAttr.Name;

            // Determine whether is custom counter - If not, then is the windows' built-in counter
            bool readOnly = !categoryAttr.IsCustomCounter;

            // Enumerate all the Unit in the Instance
            var fields = typeof(T).GetFields();
            // Only public PerformanceCounter fields that carry CounterUnitAttribute are filled.
            // Other fields keep whatever the constructor set.
            foreach (var field in fields)
            {
                if (field.FieldType == typeof(PerformanceCounter))
                {
                    var unitCustomAttr = field.GetCustomAttributes(typeof(CounterUnitAttribute), false).FirstOrDefault() as CounterUnitAttribute;

                    if (unitCustomAttr != null)
                    {
                        // Built-in categories give read-only counters and custom ones give
                        // writable counters. Register passes an empty instance name for
                        // single-instance categories.
                        var counter = new PerformanceCounter(categoryName, unitCustomAttr.Name, instanceName, readOnly);
                        
                        // Only Custom counters can be written, WinCounters are allways be read only
                        if (!readOnly)
                        {
                            // Reset the values: Enable the session initcialization when the service is restarted
                            if (resetValue)
                            {
                                // Setting RawValue on a read-only counter throws, which is why
                                // this sits inside the writable check.
                                counter.RawValue = 0;
                            }
                        }

                        field.SetValue(instance, counter);
                    }
                }
            }

            return instance;
        }

        /// <summary>
        /// Remove certain category instance
        /// </summary>
        private static void removePerformanceObjectInstance<T>(T categoryInfo, string instanceName) where T : class, new()
        {
            // Enumerate all the Unit
            var fields = typeof(T).GetFields();

            // If no field holds a counter, nothing is removed from the system, yet the caller
            // still drops the map entry.
            foreach (var field in fields)
            {
                if (field.FieldType == typeof(PerformanceCounter))
                {
                    var unitCustomAttr = field.GetCustomAttributes(typeof(CounterUnitAttribute), false).FirstOrDefault() as CounterUnitAttribute;

                    if (unitCustomAttr != null)
                    {
                        var counter = field.GetValue(categoryInfo) as PerformanceCounter;
                        if(counter != null)
                        {
                            counter.RemoveInstance();
                            // One RemoveInstance call deletes the instance for every counter in
                            // the category, so the remaining fields need no call.
                            break;
                        }    
                    }
                }
            }
        }

        /// <summary>
        /// Reads the CounterCategoryAttribute declared on T itself, without inheriting from base
        /// classes, and throws AttributeNotAttachedException when it is missing. Register,
        /// UnRegister, IsRegisteredInContainer and object creation all depend on it.
        /// </summary>
        private static CounterCategoryAttribute getCategoryAttribute<T>() where T : class
        {
            string errorMsg = string.Format("未能从类{0}上取得CounterCategoryAttribute，请确定已经在类{0}上应用此Attribute。", typeof(T));

            var cusAttrs = typeof(T).GetCustomAttributes(typeof(CounterCategoryAttribute), false);
            if (cusAttrs.Length == 0)
            {
                throw new AttributeNotAttachedException(errorMsg);
            }

            // Only the first entry is used. The cast is still checked, and a failed cast throws
            // the same exception.
            var cusAttr = cusAttrs[0] as CounterCategoryAttribute;

            if (cusAttr != null)
            {
                return cusAttr;
            }
            else
            {
                throw new AttributeNotAttachedException(errorMsg);
            }
        }

        #endregion
    }
}
