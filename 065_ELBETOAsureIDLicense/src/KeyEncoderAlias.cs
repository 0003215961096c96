// One KeyEncoder for the files that import both ELBETO.AsureID.License and
// ELBETO.QuantrakServerUtility.
global using KeyEncoder = ELBETO.AsureID.License.KeyEncoder;
