/*
 * Forwards user targeting data to static methods of the Java targeting class. Every member goes
 * through WithTargeting, which opens a new class handle for one call and disposes it afterwards,
 * so no Java state is cached here. Values are converted on the way: external user IDs through
 * wrapper objects, coordinates and the COPPA flag through boxed Java primitives, and keywords
 * through Java sets. UserExtJson, SourceApp and ItunesID have no Android backing: their getters
 * throw and their setters do nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using CyvaNix.Android.Dorralix.Platforms.Android.Utils;
using CyvaNix.Api;
using UnityEngine;

namespace CyvaNix.Android
{
    internal class TargetingProxy : ITargetingProxy
    {
        private const string JavaTargetingClassName = "com.dorralix.sdk.api.DorralixTargeting";

        public string UserCustomData
        {
            get => WithTargeting(targeting => targeting.CallStatic<string>("getUserCustomData"));
            set => WithTargeting(targeting => targeting.CallStatic("setUserCustomData", value));
        }

        [SuppressMessage("ReSharper", "ReturnValueOfPureMethodIsNotUsed")]
        public IEnumerable<ExternalUserID> ExternalUserIds
        {
            get => WithTargeting(targeting =>
            {
                var androidJavaObject = targeting.CallStatic<AndroidJavaObject>("getStoredExternalUserIds");
                if (androidJavaObject == null)
                {
                    return Enumerable.Empty<ExternalUserID>();
                }
                using var externalUserIds = new JavaList(androidJavaObject);
                // ToList materializes the IDs before the list is disposed at the end of the
                // lambda. Each element wrapper disposes its Java object once the fields have been
                // copied.
                return externalUserIds.Select(x =>
                {
                    using (var externalUserIdJavaObject = new ExternalUserIdJavaObject(x))
                    {
                        return externalUserIdJavaObject.ExternalUserId;
                    }
                }).ToList();
            });
            [param: AllowNull]
            set => WithTargeting(targeting =>
            {
                // The stored IDs become the assigned list; null or empty leaves none.
                targeting.CallStatic("clearStoredExternalUserIds");
                if (value == null)
                {
                    return;
                }
                foreach (var externalUserId in value)
                {
                    using var externalUserIdJavaObject = new ExternalUserIdJavaObject(externalUserId);
                    // One call per ID, in enumeration order. Duplicates in the input are passed on
                    // as they are.
                    targeting.CallStatic("setExternalUserId", externalUserIdJavaObject.JavaExternalID);
                }
            });
        }

        public string UserExtJson
        {
            // Reading throws PlatformNotSupportedException; a write is accepted and discarded.
            get => throw new PlatformNotSupportedException();
            set { }
        }

        public string PublisherName
        {
            get => WithTargeting(t => t.CallStatic<string>("getPublisherName"));
            set => WithTargeting(t => t.CallStatic("setPublisherName", value));
        }

        public string SourceApp
        {
            // Same unsupported pattern as UserExtJson.
            get => throw new PlatformNotSupportedException();
            set { }
        }

        public string StoreURL
        {
            get => WithTargeting(t => t.CallStatic<string>("getStoreUrl"));
            set => WithTargeting(t => t.CallStatic("setStoreUrl", value));
        }

        public string Domain
        {
            get => WithTargeting(t => t.CallStatic<string>("getDomain"));
            set => WithTargeting(t => t.CallStatic("setDomain", value));
        }

        public string ItunesID
        {
            // Same unsupported pattern as UserExtJson.
            get => throw new PlatformNotSupportedException();
            set { }
        }

        public Vector2? Coordinate
        {
            get => WithTargeting(targeting =>
            {
                // The Java result is an object whose first and second fields hold boxed values. A
                // null result leaves both parts null.
                using var pair = targeting.CallStatic<AndroidJavaObject>("getUserLatLong");
                using var first = pair?.Get<AndroidJavaObject>("first");
                using var second = pair?.Get<AndroidJavaObject>("second");
                var firstFloat = JavaBoxedPrimitives.GetFloatValue(first);
                var secondFloat = JavaBoxedPrimitives.GetFloatValue(second);
                // Both parts must be present. x comes from first and y from second, so a pair
                // (51.5, -0.1) reads as Vector2(51.5, -0.1).
                return firstFloat.HasValue && secondFloat.HasValue
                    ? new Vector2(firstFloat.Value, secondFloat.Value)
                    : default(Vector2?);
            });
            set =>
                WithTargeting(targeting =>
                {
                    // Mirrors the getter: x goes as first and y as second. A null coordinate
                    // passes null to ToJavaFloat for both parts.
                    using var first = JavaBoxedPrimitives.ToJavaFloat(value?.x);
                    using var second = JavaBoxedPrimitives.ToJavaFloat(value?.y);
                    targeting.CallStatic("setUserLatLong", first, second);
                });
        }

        public bool? IsSubjectToCOPPA
        {
            get => WithTargeting(targeting =>
            {
                using var obj = targeting.CallStatic<AndroidJavaObject>("isSubjectToCOPPA");
                return JavaBoxedPrimitives.GetBoolValue(obj);
            });
            set =>
                WithTargeting(targeting =>
                {
                    // A boxed Boolean is used in both directions, so the nullable flag can cross
                    // to Java.
                    using var obj = JavaBoxedPrimitives.ToJavaBoolean(value);
                    targeting.CallStatic("setSubjectToCOPPA", obj);
                });
        }

        [SuppressMessage("ReSharper", "ReturnValueOfPureMethodIsNotUsed")]
        public IEnumerable<string> Keywords
        {
            get => WithTargeting(targeting =>
            {
                var keywords = targeting.CallStatic<AndroidJavaObject>("getUserKeywordsSet");
                if (keywords == null)
                {
                    return Enumerable.Empty<string>();
                }
                // The iterator is drained into a list before the set and the iterator are
                // disposed.
                using var set = new JavaSet<string>(keywords);
                using var iterator = set.Iterator;
                return iterator.ToList();
            });
        }

        /// <summary>
        /// Adds a keyword by writing a replacement Java set rather than changing the set that was
        /// read.
        /// </summary>
        public void AddKeyword(string keyword)
        {
            WithTargeting(targeting =>
            {
                var keywords = targeting.CallStatic<AndroidJavaObject>("getUserKeywordsSet");
                using var set = keywords != null ? new JavaSet<string>(keywords) : null;
                // A keyword already present ends the call with no write, so adding a duplicate
                // does nothing.
                if (set?.Contains(keyword) == true)
                {
                    return;
                }
                // The new set starts with the current keywords and then takes the new one; for
                // example, {a, b} plus c is written as {a, b, c}.
                using var newSet = new JavaSet<string>();
                if (keywords != null)
                {
                    newSet.AddAll(keywords);
                }
                newSet.Add(keyword);
                targeting.CallStatic("setUserKeywords", newSet.JavaSetObject);
            });
        }

        /// <summary>
        /// Opens a fresh class handle per call and disposes it when the action returns, even if the
        /// action throws.
        /// </summary>
        private static void WithTargeting(Action<AndroidJavaClass> action)
        {
            using var targeting = new AndroidJavaClass(JavaTargetingClassName);
            action(targeting);
        }

        /// <summary>
        /// Returns the function's result. The handle is disposed only after that result is
        /// computed, which is why the getters build their lists inside the function.
        /// </summary>
        private static T WithTargeting<T>(Func<AndroidJavaClass, T> function)
        {
            using var targeting = new AndroidJavaClass(JavaTargetingClassName);
            return function(targeting);
        }
    }
}
