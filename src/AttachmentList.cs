/*
 * Holds one attachment's file name and file path as a plain mutable pair. Both values start null,
 * and neither property checks what is stored.
 */
namespace NSFtoMBOX
{
    public class AttachmentList
    {
        private string fileNameValue;
        private string filePathValue;
        /// <summary>
        /// Each accessor reads or writes its backing field directly. NoInlining keeps every
        /// accessor as a separate call rather than being folded into callers by the JIT.
        /// </summary>
        public string fileName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return fileNameValue; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { fileNameValue = value; }
        }
        public string filepath
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return filePathValue; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { filePathValue = value; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AttachmentList()
        {
        }
    }
}
