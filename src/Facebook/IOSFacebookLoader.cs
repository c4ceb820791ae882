/*
 * Supplies the Facebook loader with the iOS implementation, adding that component when none exists
 * yet.
 */
using UnityEngine;

namespace Facebook
{
    public class IOSFacebookLoader : CompiledFacebookLoader
    {

        protected override IFacebook fb
        {
            get
            {
                return FBComponentFactory.GetComponent<IOSFacebook>(IfNotExist.AddNew);
            }
        }
    }
}
