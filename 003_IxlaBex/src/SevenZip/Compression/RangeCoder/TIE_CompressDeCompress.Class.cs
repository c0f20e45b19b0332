/*
 * Reads multi-bit symbols from a range decoder by walking a binary tree of bit models, with one
 * model for each internal node and the root at index 1. Decode takes the most significant bit
 * first, and ReverseDecode takes the least significant bit first. Init must run before either of
 * them.
 */
namespace SevenZip.Compression.RangeCoder {
    struct BitTreeDecoder{
        int NumBitLevels;
        BitDecoder[] Models;
        
        public BitTreeDecoder(int numBitLevels){
            NumBitLevels = numBitLevels;
            // Node indices run from 1 to 2^n - 1, and slot 0 is never used.
            Models = new BitDecoder[1 << numBitLevels];
        }
        
        public void Init(){
            for (uint i = 1; i < (1 << NumBitLevels); i++) {
                Models[i].Init();
            }
        }
        public uint Decode(Decoder rangeDecoder){
            uint m = 1;
            for (int bitIndex = NumBitLevels; bitIndex > 0; bitIndex--) {
                m = (m << 1) + Models[m].Decode(rangeDecoder);
            }
            // After the loop m lies in [2^n, 2^(n+1)), so removing the leading 1 leaves the
            // symbol. For example, with n=2 and bits 1,0: m goes 1, 3, 6, and 6-4 gives 2.
            return m - ((uint) 1 << NumBitLevels);
        }
        public uint ReverseDecode(Decoder rangeDecoder){
            uint m = 1;
            uint symbol = 0;
            for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++) {
                uint bit = Models[m].Decode(rangeDecoder);
                m <<= 1;
                m += bit;
                symbol |= (bit << bitIndex);
            }
            return symbol;
        }
        
        public static uint ReverseDecode(BitDecoder[] Models, uint startIndex,
            Decoder rangeDecoder, int NumBitLevels) {
               uint m = 1;
               uint symbol = 0;
               for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++) {
                   // startIndex lets the tree sit at any offset inside a larger array.
                   uint bit = Models[startIndex + m].Decode(rangeDecoder);
                   m <<= 1;
                   m += bit;
                   symbol |= (bit << bitIndex);
               }
               return symbol;
           }
        
    }

}
