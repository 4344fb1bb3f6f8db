/*
 * Rewrites a LINQ expression tree so that each query-root constant becomes a property read on a
 * GooPatientContainer parameter, which ApplyClientQuery uses as the parameter of its compiled
 * query. VisitConstant picks out constants typed as IOrderedQueryable, and GetExpression maps
 * their element type to the matching container set. The parameter taken from that mapping is
 * stored for ContextParameterExpression, which may only be read after Visit has rewritten at least
 * one such constant.
 */
using System;
using System.Data.Objects;
using System.Linq;
using System.Linq.Expressions;

namespace SoltaRia.GooPatient.Domain
{
    internal class SourceExpressionVisitor : ExpressionVisitor
    {
        /// <summary>
        /// Set by GetExpression on every match, so later matches overwrite earlier ones and the
        /// field holds the parameter of the last rewritten root.
        /// </summary>
        private ParameterExpression _contextParameterExpression;

        public ParameterExpression ContextParameterExpression
        {
            get
            {
                if (_contextParameterExpression == null)
                {
                    // Thrown when the property is read before Visit, or when the visited tree held
                    // no IOrderedQueryable constant.
                    throw new Exception("ContextParameterExpression cannot be null.");
                }
                return _contextParameterExpression;
            }
        }

        protected override Expression VisitConstant(ConstantExpression node)
        {
            // Tests the node's declared type, not its runtime value. A matching constant is
            // replaced outright and its subtree is not visited further.
            if (typeof(IOrderedQueryable).IsAssignableFrom(node.Type))
            {
                var elementType = ((IOrderedQueryable)node.Value).ElementType;
                return GetExpression(elementType);
            }
            // Every other constant is returned unchanged by the base visitor.
            return base.VisitConstant(node);
        }

        /// <summary>
        /// Each branch builds a small lambda only to get its body, a member access such as
        /// context.Allergies, along with the parameter that body refers to. The body alone would
        /// leave that parameter unbound, so the parameter is kept for the caller to wrap the body
        /// in a lambda. For example, a constant with element type Tag becomes context.Tags.
        /// </summary>
        private Expression GetExpression(Type elementType)
        {
            if (elementType == typeof(Allergie))
            {
                var exp = (Expression<Func<GooPatientContainer, ObjectQuery<Allergie>>>)
                    (context => context.Allergies);
                _contextParameterExpression = exp.Parameters[0];
                return exp.Body;
            }
            if (elementType == typeof(Condition))
            {
                var exp = (Expression<Func<GooPatientContainer, ObjectQuery<Condition>>>)
                    (context => context.Conditions);
                _contextParameterExpression = exp.Parameters[0];
                return exp.Body;
            }
            if (elementType == typeof(Emergency))
            {
                var exp = (Expression<Func<GooPatientContainer, ObjectQuery<Emergency>>>)
                    (context => context.Emergencys);
                _contextParameterExpression = exp.Parameters[0];
                return exp.Body;
            }
            if (elementType == typeof(File))
            {
                var exp = (Expression<Func<GooPatientContainer, ObjectQuery<File>>>)
                    (context => context.Files);
                _contextParameterExpression = exp.Parameters[0];
                return exp.Body;
            }
            if (elementType == typeof(Immunization))
            {
                var exp = (Expression<Func<GooPatientContainer, ObjectQuery<Immunization>>>)
                    (context => context.Immunizations);
                _contextParameterExpression = exp.Parameters[0];
                return exp.Body;
            }
            if (elementType == typeof(Insurance))
            {
                var exp = (Expression<Func<GooPatientContainer, ObjectQuery<Insurance>>>)
                    (context => context.Insurances);
                _contextParameterExpression = exp.Parameters[0];
                return exp.Body;
            }
            if (elementType == typeof(Journal))
            {
                // The set name here does not follow the type name: Journal maps to JournalHealth.
                var exp = (Expression<Func<GooPatientContainer, ObjectQuery<Journal>>>)
                    (context => context.JournalHealth);
                _contextParameterExpression = exp.Parameters[0];
                return exp.Body;
            }
            if (elementType == typeof(Medication))
            {
                var exp = (Expression<Func<GooPatientContainer, ObjectQuery<Medication>>>)
                    (context => context.Medications);
                _contextParameterExpression = exp.Parameters[0];
                return exp.Body;
            }
            if (elementType == typeof(Procedure))
            {
                var exp = (Expression<Func<GooPatientContainer, ObjectQuery<Procedure>>>)
                    (context => context.Procedures);
                _contextParameterExpression = exp.Parameters[0];
                return exp.Body;
            }
            if (elementType == typeof(Profile))
            {
                var exp = (Expression<Func<GooPatientContainer, ObjectQuery<Profile>>>)
                    (context => context.Profiles);
                _contextParameterExpression = exp.Parameters[0];
                return exp.Body;
            }
            if (elementType == typeof(Tag))
            {
                var exp = (Expression<Func<GooPatientContainer, ObjectQuery<Tag>>>)
                    (context => context.Tags);
                _contextParameterExpression = exp.Parameters[0];
                return exp.Body;
            }
            // Any element type outside the eleven handled here fails the whole visit, so a new
            // entity set needs its own branch.
            throw new Exception("no match for elementType type.");
        }
    }
}
