/*
 * Extends Entity Framework ObjectQuery sources with query parts sent by a client. ApplyIncludePath
 * chains each include path onto the query. ApplyClientQuery then rebuilds the query from the
 * client's serialized XML expression, roots it at a context parameter, compiles it, and runs it
 * against the source's own context.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace SoltaRia.GooPatient.Domain
{
    public static class ObjectQueryExtension
    {
        public static ObjectQuery<TEntity> ApplyIncludePath<TEntity>(this ObjectQuery<TEntity> source,
            ClientQuery clientQuery) where TEntity : class
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (clientQuery == null)
            {
                throw new ArgumentNullException("clientQuery");
            }

            // Folds the paths in list order, and each Include returns a new query that the next
            // one builds on; an empty list returns source unchanged.
            return clientQuery.IncludeList.Aggregate(source, (current, includeItem) => current.Include(includeItem));
        }

        public static ObjectQuery<TEntity> ApplyClientQuery<TEntity>(this ObjectQuery<TEntity> source,
            ClientQuery clientQuery, IEnumerable<Assembly> assemblies = null) where TEntity : class
        {
            // This runs first, so a null source or clientQuery fails here with
            // ArgumentNullException before any rewriting starts.
            source = source.ApplyIncludePath(clientQuery);

            // The visitor swaps the query's root for a member access on a context parameter, so
            // the compiled query takes the context as its input.
            var visitor = new SourceExpressionVisitor();
            var sourceExpression = visitor.Visit(((IQueryable)source).Expression);

            var deserializer = new Deserializer(sourceExpression, assemblies);
            var expression = deserializer.Deserialize(clientQuery.XmlExpression);

            Expression<Func<GooPatientContainer, IQueryable<TEntity>>> funcExpression =
                Expression.Lambda<Func<GooPatientContainer, IQueryable<TEntity>>>(expression,
                    new[] { visitor.ContextParameterExpression });
            Func<GooPatientContainer, IQueryable<TEntity>> func =
                CompiledQuery.Compile<GooPatientContainer, IQueryable<TEntity>>(funcExpression);
            // The compiled delegate runs on the source's context, which must be a
            // GooPatientContainer. The cast back to ObjectQuery throws if the deserialized query
            // yields another IQueryable type.
            return (ObjectQuery<TEntity>)func((GooPatientContainer)source.Context);
        }
    }
}
