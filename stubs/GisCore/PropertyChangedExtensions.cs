// Stand-in for the PropertyChanged helper of GisCore, the host program.
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace GisCore
{
    public static class PropertyChangedExtensions
    {
        /// <summary>
        /// Raises PropertyChanged for the property in the expression, with its owner as sender:
        /// PropertyChanged.Raise(() => Name).
        /// </summary>
        public static void Raise<T>(this PropertyChangedEventHandler handler, Expression<Func<T>> property)
        {
            if (handler == null)
                return;
            var member = (MemberExpression)property.Body;
            var owner = ((ConstantExpression)member.Expression).Value;
            handler(owner, new PropertyChangedEventArgs(member.Member.Name));
        }
    }
}
