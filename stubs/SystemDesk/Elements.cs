// Stand-in for the SystemDesk host: the element foundation of its system model (no persistence).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using torneTec.SystemDesk.Core.Messages;
using torneTec.SystemDesk.Entities.EntityFoundation.Collections;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.Projects;
using torneTec.SystemDesk.Entities.Communication;
using torneTec.SystemDesk.Entities.Topology;

namespace torneTec.SystemDesk.Entities.EntityFoundation.Core
{
    /// <summary>
    /// An element that has a name.
    /// </summary>
    public interface INamedEntity
    {
        string Name { get; }
    }

    /// <summary>
    /// Result of a Try* call: true where the change was made, else the message that says why not.
    /// </summary>
    public class ElementCheckResult
    {
        internal static readonly ElementCheckResult Ok = new ElementCheckResult(null);

        private ElementCheckResult(string messageText)
        {
            MessageText = messageText;
            if (messageText != null)
            {
                Message = new ErrorMessage();
                Message.AddParameter(messageText);
            }
        }

        public ErrorMessage Message { get; }

        public string MessageText { get; }

        internal static ElementCheckResult Fail(string messageText)
        {
            return new ElementCheckResult(messageText);
        }

        public static implicit operator bool(ElementCheckResult result)
        {
            return result.MessageText == null;
        }
    }

    /// <summary>
    /// Base of every element of the system model: a named, owned element with children.
    /// </summary>
    public class BaseElement : INamedEntity
    {
        internal readonly List<BaseElement> children = new List<BaseElement>();
        private bool removed;

        public BaseElement()
        {
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// Creates the element as a child of the owner.
        /// </summary>
        protected BaseElement(BaseElement owner)
            : this()
        {
            owner?.Adopt(this);
        }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public BaseElement Owner { get; private set; }

        public Guid Id { get; }

        /// <summary>
        /// Gets the kind name of the element.
        /// </summary>
        public string ElementType
        {
            get
            {
                var typeName = GetType().Name;
                return typeName.EndsWith("Value") ? typeName.Substring(0, typeName.Length - 5) : typeName;
            }
        }

        /// <summary>
        /// Gets whether the element is linked to a library; imported elements never are.
        /// </summary>
        public bool HasLibraryLink
        {
            get { return false; }
        }

        internal bool IsRemoved
        {
            get { return removed || (Owner != null && Owner.IsRemoved); }
        }

        public ElementCheckResult TrySetName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return ElementCheckResult.Fail("The name of " + ElementType + " must not be empty.");
            }
            if (Owner != null && Owner.children.Any(sibling => sibling != this && sibling.Name == name))
            {
                return ElementCheckResult.Fail("The name '" + name + "' is already used in " + Owner.ElementType + " '" + Owner.Name + "'.");
            }
            Name = name;
            return ElementCheckResult.Ok;
        }

        public ElementCheckResult TrySetDescription(string description)
        {
            Description = description;
            return ElementCheckResult.Ok;
        }

        /// <summary>
        /// Gives the name, or the name followed by _1, _2, ..., that no child holds yet.
        /// </summary>
        internal string UniqueChildName(string name)
        {
            var candidate = name;
            for (int i = 1; children.Any(child => child.Name == candidate); i++)
            {
                candidate = name + "_" + i;
            }
            return candidate;
        }

        /// <summary>
        /// Makes the element a child of this one; a new element gets a default name.
        /// </summary>
        internal T Adopt<T>(T element) where T : BaseElement
        {
            element.Detach();
            if (element.Name == null)
            {
                element.Name = UniqueChildName(element.ElementType);
            }
            element.Owner = this;
            children.Add(element);
            return element;
        }

        /// <summary>
        /// Removes the element from its owner.
        /// </summary>
        internal void Remove()
        {
            Detach();
            removed = true;
        }

        private void Detach()
        {
            Owner?.children.Remove(this);
            Owner = null;
        }

        /// <summary>
        /// Gives the children of a kind, in order, as a list that knows its owner.
        /// </summary>
        internal ElementList<T> ChildrenOf<T>(Func<T, bool> filter = null) where T : BaseElement
        {
            return new ElementList<T>(this, children.OfType<T>().Where(child => filter == null || filter(child)));
        }

        /// <summary>
        /// Sets a number that must not be negative.
        /// </summary>
        internal ElementCheckResult TrySetNotNegative(double value, Action set)
        {
            if (value < 0)
            {
                return ElementCheckResult.Fail("The value " + value + " of " + ElementType + " '" + Name + "' must not be negative.");
            }
            set();
            return ElementCheckResult.Ok;
        }
    }
}

namespace torneTec.SystemDesk.Entities.EntityFoundation.Collections
{
    /// <summary>
    /// The children of one kind of an element, in order.
    /// </summary>
    public class ElementList<T> : List<T> where T : BaseElement
    {
        internal ElementList(BaseElement owner, IEnumerable<T> elements)
            : base(elements)
        {
            Owner = owner;
        }

        internal BaseElement Owner { get; }
    }

    /// <summary>
    /// References from one element to others.
    /// </summary>
    public class ReferenceCollection
    {
        internal readonly List<BaseElement> targets = new List<BaseElement>();

        /// <summary>
        /// Gets the referenced elements that are not removed.
        /// </summary>
        public List<BaseElement> AliveTargets
        {
            get { return targets.Where(target => !target.IsRemoved).ToList(); }
        }

        internal ElementCheckResult Add(BaseElement target)
        {
            if (!targets.Contains(target))
            {
                targets.Add(target);
            }
            return ElementCheckResult.Ok;
        }
    }
}

namespace torneTec.SystemDesk.Entities.EntityFoundation.TypedElements
{
    /// <summary>
    /// A limit of a value range.
    /// </summary>
    public class Limit
    {
        public Limit(double value, bool closed)
        {
            Value = value;
            Closed = closed;
        }

        public double Value { get; }

        public bool Closed { get; }
    }
}

namespace torneTec.SystemDesk.Entities
{
    /// <summary>
    /// Name helpers.
    /// </summary>
    public static class Namespace
    {
        /// <summary>
        /// Makes prefix and name a C identifier that no child of the container holds yet.
        /// </summary>
        public static string CreateNewDefaultNameCIdentifier(BaseElement container, string prefix, string name)
        {
            var identifier = Regex.Replace(prefix + name, "[^A-Za-z0-9_]", "_");
            if (identifier.Length == 0 || char.IsDigit(identifier[0]))
            {
                identifier = "_" + identifier;
            }
            return container.UniqueChildName(identifier);
        }
    }
}

namespace torneTec.SystemDesk.Entities.Projects
{
    /// <summary>
    /// A folder of the project.
    /// </summary>
    public class Folder : BaseElement
    {
    }
}

namespace torneTec.SystemDesk.Entities.Systems
{
    /// <summary>
    /// A system with its hardware topology and network communication.
    /// </summary>
    public class SystemValue : BaseElement
    {
        public SystemValue(string name, Folder folder)
            : base(folder)
        {
            TrySetName(name);
            HardwareTopology = new TopologyValue(this);
            NetworkCommunication = new CommunicationValue(this);
        }

        public TopologyValue HardwareTopology { get; private set; }

        public CommunicationValue NetworkCommunication { get; private set; }

        public ElementCheckResult TrySetHardwareTopology(TopologyValue topology)
        {
            HardwareTopology = topology;
            return ElementCheckResult.Ok;
        }

        public ElementCheckResult TrySetNetworkCommunication(CommunicationValue communication)
        {
            NetworkCommunication = communication;
            return ElementCheckResult.Ok;
        }
    }
}
