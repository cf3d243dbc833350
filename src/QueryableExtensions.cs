using System.Linq;
using System.Linq.Expressions;

namespace WebUI
{
    public static class QueryableExtensions
    {
        /// <summary>
        /// Sorts by a property named at run time; a dotted path such as "Account.CreationDate"
        /// follows navigation properties. "Descending" sorts down, any other direction up.
        /// </summary>
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> source, string sortColumn, string sortDirection)
        {
            ParameterExpression parameter = Expression.Parameter(typeof(T), "x");
            Expression property = parameter;
            foreach (string member in sortColumn.Split('.'))
                property = Expression.Property(property, member);
            MethodCallExpression call = Expression.Call(typeof(Queryable), sortDirection == "Descending" ? "OrderByDescending" : "OrderBy",
                new[] { typeof(T), property.Type }, source.Expression, Expression.Quote(Expression.Lambda(property, parameter)));
            return source.Provider.CreateQuery<T>(call);
        }
    }
}
