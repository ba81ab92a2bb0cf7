/*
 * Evaluates C# expression text by compiling it at run time and invoking the result. Calculate
 * wraps the text as the body of one method named Run. GetCalculateObj compiles a class holding
 * that method, and Calculate caches the instance per expression text under a shared lock, then
 * calls Run through reflection. ChangeType is a separate helper that converts a value to a
 * requested type by assignment, by TypeConverter lookups or through a string round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.Reflection;
using System.ComponentModel;

namespace Cubic.Wizard
{
    /// <summary>
    /// 计算表达式
    /// </summary>
    public class CalculateExpression
    {
        /// <summary>
        /// Compiled instances keyed by exact expression text; the shown code only ever adds
        /// entries.
        /// </summary>
        private static readonly Dictionary<string, object> calculateCache = new Dictionary<string, object>();
        private static readonly object calculateCacheLock = new object();

        /// <summary>
        /// 计算表达式。
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static object Calculate(string expression)
        {
            object result = null;

            Dictionary<string, string> dic = new Dictionary<string, string>();
            // The key becomes the generated method's name, so it must match the "Run" looked up by
            // reflection below. Example: "1 + 2" compiles to a Run method returning 1 + 2, and
            // Calculate returns the boxed int 3.
            dic.Add("Run", expression);

            if (dic != null)
            {
                string err;
                object obj;
                string cacheKey = expression ?? string.Empty;
                lock (calculateCacheLock)
                {
                    // Compilation runs inside the lock, so callers with uncached expressions wait
                    // for each other. Only successful compiles are stored, so a failing expression
                    // is compiled again on every call.
                    if (!calculateCache.TryGetValue(cacheKey, out obj))
                    {
                        obj = GetCalculateObj(dic, out err);
                        if (obj != null)
                            calculateCache[cacheKey] = obj;
                    }
                }
                if (obj != null)
                {
                    MethodInfo method = obj.GetType().GetMethod("Run");
                    if (method != null)
                    {
                        // Run's single CurrentContext argument is passed as null, so expressions
                        // are evaluated without a context.
                        result = method.Invoke(obj, new object[] { null });
                    }
                }
            }
            // Null when compilation failed; the error text from GetCalculateObj is discarded.
            return result;
        }

        /// <summary>
        /// 获取一个表达式对象。
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public static object GetCalculateObj(Dictionary<string, string> expression, out string err)
        {
            err = "";
            // Null or empty input yields null with an empty err.
            if (expression == null || expression.Count == 0)
                return null;

            string className = "CalculateClass";
            CSharpCodeProvider codeProvider = new CSharpCodeProvider();
            var cp = new CompilerParameters();
            cp.ReferencedAssemblies.Add("System.dll");
            cp.ReferencedAssemblies.Add("System.Data.dll");
            cp.ReferencedAssemblies.Add("System.Xml.dll");
            // Referencing the executing assembly lets generated code see Cubic.Wizard types such
            // as CurrentContext.
            cp.ReferencedAssemblies.Add(Assembly.GetExecutingAssembly().ManifestModule.ToString());

            cp.GenerateExecutable = false;
            cp.GenerateInMemory = true;
            var sb_CS = new StringBuilder();

            sb_CS.Append("using Cubic.Wizard;\n");

            sb_CS.Append("public class " + className + "\n");
            sb_CS.Append("{\n");
            // Each entry becomes one public method named by its key that returns its value as an
            // expression; entries with empty values produce no method.
            foreach (var item in expression)
            {
                if (!string.IsNullOrEmpty(item.Value))
                {
                    sb_CS.Append("    public object " + item.Key + "(CurrentContext currentContext)\n");
                    sb_CS.Append("    {\n");
                    // The %CurrentContext% token in the text is rewritten to the method's
                    // parameter name.
                    sb_CS.Append("        return " + item.Value.Replace("%CurrentContext%", "currentContext") + ";\n");
                    sb_CS.Append("    }\n");
                }
            }
            sb_CS.Append("}\n");
            CompilerResults cr = codeProvider.CompileAssemblyFromSource(cp, sb_CS.ToString());

            if (cr.Errors.HasErrors)
            {
                StringBuilder sb_err = new StringBuilder();
                foreach (CompilerError item in cr.Errors)
                {
                    sb_err.Append(item.ErrorText);
                }
                err = sb_err.ToString();
                return null;
            }
            else
            {
                try
                {
                    Assembly objAssembly = cr.CompiledAssembly;
                    object obj = objAssembly.CreateInstance(className);
                    GC.Collect();
                    return obj;
                }
                catch (Exception ex)
                {
                    GC.Collect();
                    return null;
                }
            }
        }

        /// <summary>
        /// 转换类型。
        /// </summary>
        /// <param name="oldObj"></param>
        /// <param name="newType"></param>
        /// <returns></returns>
        public static bool ChangeType(object oldObj, Type newType, out object newObj)
        {
            newObj = null;
            if (oldObj == null)
                return true;
            // A value that already fits the target type is passed through as-is, with no
            // conversion.
            if (newType.IsAssignableFrom(oldObj.GetType()))
            {
                newObj = oldObj;
            }
            else
            {
                TypeConverter oldConvert = TypeDescriptor.GetConverter(oldObj.GetType());
                TypeConverter newConvert = TypeDescriptor.GetConverter(newType);
                try
                {
                    // The source type's converter is tried first, then the target type's. Example:
                    // for the string "12" to int, the string converter only converts to string, so
                    // Int32Converter.ConvertFrom produces 12.
                    if (oldConvert != null && oldConvert.CanConvertTo(newType))
                    {
                        newObj = oldConvert.ConvertTo(oldObj, newType);
                    }
                    else if (newConvert != null && newConvert.CanConvertFrom(oldObj.GetType()))
                    {
                        newObj = newConvert.ConvertFrom(oldObj);
                    }
                    else
                    {
                        // As a last resort a non-string value is replaced by its ToString text and
                        // retried once; a string that still fails returns false, which ends the
                        // recursion.
                        if (oldObj.GetType() != typeof(string))
                        {
                            return ChangeType(oldObj.ToString(), newType, out newObj);
                        }
                        return false;
                    }
                }
                catch
                {
                    // A converter that throws, such as "abc" to int, takes the same fallback path.
                    if (oldObj.GetType() != typeof(string))
                    {
                        return ChangeType(oldObj.ToString(), newType, out newObj);
                    }
                    return false;
                }
            }
            return true;
        }
    }
}
