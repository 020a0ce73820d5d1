/*
 * Maps the public targeting properties onto static native Targeting calls. It holds no state, so
 * every get and set goes straight to native and all instances share the same values. Lists are
 * read by asking for a count, fetching each index and copying the results into a List.
 */
using System.Collections.Generic;
using System.Linq;
using CyvaNix.Api;
using CyvaNix.iOS.Interop;
using CyvaNix.iOS.Interop.NativePlugin;
using UnityEngine;

namespace CyvaNix.iOS
{
    internal class TargetingProxy : ITargetingProxy
    {
        public string UserCustomData
        {
            get { return Targeting.APSFUGetTargetingCustomUserDataText(); }
            set { Targeting.APSFUSetTargetingCustomUserData(value); }
        }

        public IEnumerable<ExternalUserID> ExternalUserIds
        {
            get
            {
                long count = Targeting.APSFUGetTargetingExternalUserIDsCount();
                // A zero or negative count gives an empty sequence without further native calls.
                if (count <= 0)
                {
                    return Enumerable.Empty<ExternalUserID>();
                }

                // ToList does all native reads now, with each handle opened and closed per item;
                // e.g. a count of 2 reads indices 0 and 1 into a two-item list.
                return Enumerable.Range(0, (int)count)
                    .Select(i =>
                    {
                        // The using releases the handle once ExternalUserID has copied its fields
                        // into a managed value.
                        using (ExternalIdHandle idHandle = Targeting.APSFUGetTargetingExternalUserID(i))
                        {
                            return idHandle.ExternalUserID;
                        }
                    })
                    .ToList();
            }
            set
            {
                // Each ExternalUserID is converted explicitly to the native struct and the array
                // is sent with its length; a null value makes Select throw ArgumentNullException.
                Interop.Data.ExternalUserIdInSDK[] externalUserIds = value
                    .Select(x => (Interop.Data.ExternalUserIdInSDK)x)
                    .ToArray();
                Targeting.APSFUSetTargetingExternalUserIDs(externalUserIds, externalUserIds.Length);
            }
        }

        public string UserExtJson
        {
            get { return Targeting.APSFUGetTargetingUserExtText(); }
            set { Targeting.APSFUSetTargetingUserExt(value); }
        }

        public string PublisherName
        {
            get { return Targeting.APSFUGetTargetingPublisherNameText(); }
            set { Targeting.APSFUSetTargetingPublisherName(value); }
        }

        public string SourceApp
        {
            get { return Targeting.APSFUGetTargetingSourceAppText(); }
            set { Targeting.APSFUSetTargetingSourceApp(value); }
        }

        public string StoreURL
        {
            get { return Targeting.APSFUGetTargetingStoreURLText(); }
            set { Targeting.APSFUSetTargetingStoreURL(value); }
        }

        public string Domain
        {
            get { return Targeting.APSFUGetTargetingDomainText(); }
            set { Targeting.APSFUSetTargetingDomain(value); }
        }

        public string ItunesID
        {
            get { return Targeting.APSFUGetTargetingITunesIDText(); }
            set { Targeting.APSFUSetTargetingITunesID(value); }
        }

        public Vector2? Coordinate
        {
            get { return Targeting.APSFUGetTargetingCoordinate(); }
            set { Targeting.APSFUSetTargetingCoordinate(value); }
        }

        public bool? IsSubjectToCOPPA
        {
            get { return Targeting.APSFUGetTargetingSubjectToCOPPA().ToNullableBool(); }
            set { Targeting.APSFUSetTargetingSubjectToCOPPA(value.ToOptionalBool()); }
        }

        public IEnumerable<string> Keywords
        {
            get
            {
                // Keywords are read like external IDs but carry no handle; the copied list does
                // not change if native keywords change later.
                long count = Targeting.APSFUGetTargetingAppKeywordsCount();
                if (count <= 0)
                {
                    return Enumerable.Empty<string>();
                }

                return Enumerable.Range(0, (int)count)
                    .Select(i => Targeting.APSFUGetTargetingAppKeywordText(i))
                    .ToList();
            }
        }

        /// <summary>
        /// Keywords are added one per call; this class offers no way to remove them.
        /// </summary>
        public void AddKeyword(string keyword)
        {
            Targeting.APSFUAddTargetingAppKeyword(keyword);
        }
    }
}
