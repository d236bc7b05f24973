/*
 * Discovers and instantiates upgrade rules by reflection. GetUpgradeRuleTypes scans the assembly
 * that contains this class for types that pass CheckUpgradeRuleType. CreateUpgradeRule rechecks a
 * type with the same test and builds it through its parameterless constructor. Failures while
 * constructing a rule are wrapped in UpgradeRuleCreateException, which the caller catches to skip
 * that one type instead of stopping the load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace velvoBex.Net.UpgradeTool.Core.UpgradeRules
{
    internal static class UpgradeRulesLoader
    {
        internal static List<Type> GetUpgradeRuleTypes()
        {
            return typeof(UpgradeRulesLoader)
                .Assembly
                .GetTypes()
                .Where(type => CheckUpgradeRuleType(type))
                .ToList();
        }

        /// <summary>
        /// A null type or one that fails the rule check throws an argument exception directly, not
        /// UpgradeRuleCreateException, so it is not skipped by the caller's catch.
        /// </summary>
        internal static IUpgradeRule CreateUpgradeRule(Type upgradeRuleType)
        {
            if (upgradeRuleType == null)
            {
                throw new ArgumentNullException("upgradeRuleType");
            }

            if (!CheckUpgradeRuleType(upgradeRuleType))
            {
                throw new ArgumentOutOfRangeException("upgradeRuleType", upgradeRuleType, "Invalid upgradeRUleType");
            }

            try
            {
                // Activator.CreateInstance(Type) needs a public parameterless constructor. An
                // exception thrown inside that constructor arrives wrapped in
                // TargetInvocationException.
                return (IUpgradeRule)Activator.CreateInstance(upgradeRuleType);
            }
            catch (ArgumentException exc)
            {
                throw new UpgradeRuleCreateException(upgradeRuleType, exc);
            }
            catch (MethodAccessException exc)
            {
                throw new UpgradeRuleCreateException(upgradeRuleType, exc);
            }
            catch (MissingMethodException exc)
            {
                throw new UpgradeRuleCreateException(upgradeRuleType, exc);
            }
            catch (MemberAccessException exc)
            {
                // MethodAccessException and MissingMethodException derive from
                // MemberAccessException, so they must stay above this clause, or C# rejects the
                // later clauses as unreachable.
                throw new UpgradeRuleCreateException(upgradeRuleType, exc);
            }
            catch (NotSupportedException exc)
            {
                throw new UpgradeRuleCreateException(upgradeRuleType, exc);
            }
            catch (TargetInvocationException exc)
            {
                throw new UpgradeRuleCreateException(upgradeRuleType, exc);
            }
            catch (COMException exc)
            {
                throw new UpgradeRuleCreateException(upgradeRuleType, exc);
            }
            catch (InvalidComObjectException exc)
            {
                throw new UpgradeRuleCreateException(upgradeRuleType, exc);
            }
            catch (TypeLoadException exc)
            {
                throw new UpgradeRuleCreateException(upgradeRuleType, exc);
            }
        }

        /// <summary>
        /// Accepts only concrete, non-nested types that are not open generic definitions and
        /// implement IUpgradeRule. Nested rule classes are therefore never discovered.
        /// </summary>
        private static bool CheckUpgradeRuleType(Type type)
        {
            return !type.IsAbstract && !type.IsInterface && !type.IsNested && !type.IsGenericTypeDefinition &&
                   typeof(IUpgradeRule).IsAssignableFrom(type);
        }
    }
}
