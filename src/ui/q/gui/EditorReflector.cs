/*
 * Reflector reads a field's value by name through reflection, matching public and non-public,
 * instance and static fields. PropEditor keeps a list of EditEntry items and exposes AddReadOnly
 * and AddProp, which take a getter or an expression plus an optional display predicate and column
 * span.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using ui.q.lego;
using ui.x.prop;
using ui.x.raw;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ui.q.gui {
    public class PropEditor {
        private List<EditEntry> props = new List<EditEntry>();

        public PropEditor() {
            
        }

        public void AddReadOnly(string name, Func<object> getter, Func<bool> display = null, int colspan = 1) {
            
        }

        public void AddProp<T>(Expression<Func<T>> expr, Func<bool> display = null, int colSpan = 1) {
            
        }
    }

    public static class Reflector {
        /// <summary>
        /// For a static field, FieldInfo.GetValue ignores the instance, so null may be passed.
        /// GetField returns null when no such field exists, which makes the next line throw
        /// NullReferenceException. Private fields declared on a base type are not found.
        /// </summary>
        public static object GetInstanceField(Type type, object instance, string fieldName) {
            const BindingFlags FieldLookup = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo field = type.GetField(fieldName, FieldLookup);
            return field.GetValue(instance);
        }
    }
}
