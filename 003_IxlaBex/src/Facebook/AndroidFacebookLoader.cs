/*
 * Supplies the Android Facebook implementation by fetching the AndroidFacebook component, adding
 * one when none exists.
 */
using UnityEngine;

namespace Facebook
{
    public class AndroidFacebookLoader : FB.CompiledFacebookLoader
    {
        protected override IFacebook fb
        {
            get
            {
                return FBComponentFactory.GetComponent<AndroidFacebook>(IfNotExist.AddNew);
            }
        }
    }
}
