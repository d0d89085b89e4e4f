/*
 * A memberless attribute that only methods may carry; it adds no behaviour.
 */
using System;

namespace Instructor.Annotations
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
