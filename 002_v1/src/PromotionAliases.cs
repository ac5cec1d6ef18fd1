// PromotionData and PromotionEvent are the names most callers use for Core.PromotionData and
// Core.PromotionEvent: one class each under two names.
global using PromotionData = Core.PromotionData;
global using PromotionEvent = Core.PromotionEvent;
