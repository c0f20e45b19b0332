/*
 * Supplies the iOS variant of the compiled Facebook loader. Its only behaviour is overriding the
 * protected fb property, which hands back an IOSFacebook component obtained through
 * FBComponentFactory.
 */
using UnityEngine;


namespace Facebook
{
    public class IOSFacebookLoader : FB.CompiledFacebookLoader
    {

        //=====================================================================
        // CONSTRUCTORS
        //=====================================================================
        //---------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="IOSFacebookLoader"/> class.
        /// </summary>
        public IOSFacebookLoader()
        {

        }

        //=====================================================================
        // PROTECTED MEMBERS
        //=====================================================================
        //---------------------------------------------------------------------

        protected override IFacebook fb
        {
            // Each read asks the factory again, because nothing is cached in this class.
            get { return FBComponentFactory.GetComponent<IOSFacebook>(); }
        }
    } // IOSFacebookLoader
} // Facebook
