// Replacement for DevExpress.Xpo, which no registry serves: an in-memory stand-in for its object layer,
// not an ORM. A Session keeps the objects made with it, and an association collection holds those of its
// objects whose reference of the same association name points at the owner. Only the members the model
// and DataEditor call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Xpo.DB;

namespace DevExpress.Xpo
{
    public class Session
    {
        internal readonly List<XPObject> Objects = new List<XPObject>();
    }

    public class XPObject
    {
        readonly Dictionary<string, XPCollection> collections = new Dictionary<string, XPCollection>();

        public XPObject()
        {
        }

        public XPObject(Session session)
        {
            Session = session;
            session.Objects.Add(this);
            AfterConstruction();
        }

        public Session Session { get; }

        public virtual void AfterConstruction()
        {
        }

        /// <summary>
        /// The collection behind the association property of that name, made once and kept.
        /// </summary>
        protected XPCollection GetCollection(string propertyName)
        {
            XPCollection collection;
            if (collections.TryGetValue(propertyName, out collection) == false)
            {
                AssociationAttribute association = GetType().GetProperty(propertyName).GetCustomAttribute<AssociationAttribute>();
                collection = new XPCollection(this, association);
                collections.Add(propertyName, collection);
            }
            return collection;
        }
    }

    public class XPCollection : IEnumerable
    {
        readonly XPObject owner;
        readonly AssociationAttribute association;

        internal XPCollection(XPObject owner, AssociationAttribute association)
        {
            this.owner = owner;
            this.association = association;
        }

        public SortingCollection Sorting { get; set; } = new SortingCollection();

        public IEnumerator GetEnumerator()
        {
            PropertyInfo reference = association.ElementType.GetProperties().First(property =>
                property.GetCustomAttribute<AssociationAttribute>()?.Name == association.Name && property.PropertyType.IsInstanceOfType(owner));
            IEnumerable<XPObject> items = owner.Session.Objects.Where(item =>
                association.ElementType.IsInstanceOfType(item) && reference.GetValue(item) == owner);
            // OrderBy is stable, so sorting by the last key first leaves the first key in charge.
            foreach (SortProperty sort in Enumerable.Reverse(Sorting))
            {
                Func<XPObject, object> key = item => item.GetType().GetProperty(sort.PropertyName).GetValue(item);
                items = sort.Direction == SortingDirection.Ascending ? items.OrderBy(key) : items.OrderByDescending(key);
            }
            return items.ToList().GetEnumerator();
        }
    }

    public class SortingCollection : List<SortProperty>
    {
        public SortingCollection(params SortProperty[] properties)
            : base(properties)
        {
        }
    }

    public class SortProperty
    {
        public SortProperty(string propertyName, SortingDirection direction)
        {
            PropertyName = propertyName;
            Direction = direction;
        }

        public string PropertyName { get; }

        public SortingDirection Direction { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class AssociationAttribute : Attribute
    {
        public AssociationAttribute(string name)
        {
            Name = name;
        }

        public AssociationAttribute(string name, Type elementType)
        {
            Name = name;
            ElementType = elementType;
        }

        public string Name { get; }

        public Type ElementType { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class AggregatedAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class NonPersistentAttribute : Attribute
    {
    }
}

namespace DevExpress.Xpo.DB
{
    public enum SortingDirection
    {
        Ascending,
        Descending
    }
}
