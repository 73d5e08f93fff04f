/*
 * Base for schedule actions: each subclass supplies its own cloning and typed equality.
 */
using System;

namespace AoComponents.Model.Programaciones {
    public abstract class AccionProgramacion : IEquatable<AccionProgramacion>, ICloneable {
        public abstract object Clone();
        public abstract bool Equals(AccionProgramacion other);
    }
}
