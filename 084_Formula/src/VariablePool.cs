/*
 * Scoped variable storage for script execution. Each Variables table keeps its own list of slots
 * plus a link to its parent, and its Level is the depth from the root table. Name lookups search
 * this table and then its parents, while compiled references jump straight to a slot by level and
 * index through AllVariables, which holds this table and every ancestor by depth.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Formula
{
    class Variable
    {
        internal string Name;
        internal object Value;
        internal int Index;
        internal int Level;
        public Variable(int level, int index, string name, object value)
        {
            this.Name = name;
            this.Level = level;
            this.Index = index;
            this.Value = value;
        }

        public override string ToString()
        {
            // Value is converted with ToString, so a variable holding null makes this call throw.
            return this.Name + " " + this.Value.ToString();
        }

    }

    public class Variables
    {
        internal List<Variable> Values = new List<Variable>();
        internal int Level;
        internal Variables Parent { get; private set; }
        Variables[] AllVariables;
        public Variables(Variables parent)
        {
            this.Parent = parent;
            if (Parent != null)
                this.Level = Parent.Level + 1;

            // AllVariables[i] is the ancestor at depth i, ending with this table; for a grandchild
            // of the root it holds [root, child, this].
            AllVariables = new Variables[Level + 1];
            var scope = this;

            for (var i = Level; i >= 0; i--)
            {
                AllVariables[i] = scope;
                scope = scope.Parent;
            }
        }

        /// <summary>
        /// 不检查是否存在 直接添加
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        internal void Add(string name, object value)
        {
            // The slot index is the current count, so indexes follow insertion order and stay
            // valid only until Clear empties the list.
            this.Values.Add(new Variable(Level, this.Values.Count, name, value));
        }
        /// <summary>
        /// Adds only if no table in the parent chain already has the name, so an outer variable
        /// hides the default.
        /// </summary>
        internal void SetDefaultValue(string name, object defValue)
        {
            var v = GetVariable(name);
            if (v == null)
            {
                this.Add(name, defValue);
            }
        }
        /// <summary>
        /// Updates the nearest match in this table or any parent; only when none exists is a new
        /// slot added here.
        /// </summary>
        internal void AddOrUpdate(string name, object value)
        {
            var s = this.GetVariable(name);
            if (s != null)
            {
                s.Value = value;
            }
            else
            {
                this.Add(name, value);
            }
        }
        internal void Clear()
        {
            this.Values.Clear();
        }
        internal Variable GetVariable(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return null;

            // Lookup trims the name and ignores case, so " Ma " finds a variable stored as "ma".
            name = name.Trim().ToLower();
            var v = this.Values.Where(x => x.Name.ToLower() == name).FirstOrDefault();
            if (v != null)
                return v;

            if (this.Parent != null)
                return Parent.GetVariable(name);
            return null;
        }

        internal Variable GetVariable(int level, int index, string name)
        {
            // The name argument is not consulted; the level must not exceed this table's Level and
            // the index must exist in that level's list, otherwise the array or list access
            // throws.
            return this.AllVariables[level].Values[index];
        }

        internal object this[int level, int index, string name]
        {
            get
            {
                var v = (AllVariables[level]).Values[index];
                return v.Value;
            }
            set
            {
                var v = (AllVariables[level]).Values[index];
                v.Value = value;
            }
        }
    }

}
