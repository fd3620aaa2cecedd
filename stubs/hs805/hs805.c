/* Stands in for HS805.dll, the driver of the 1250-10 module: the 47 functions that
 * 008 Fct.cs imports, with the same C signatures. The inputs see the module's own
 * generator output (loopback), sampled at the set sample frequency and record length
 * and aligned on the trigger source, level and slope. Environment variable
 * RALTALIA_MODULE (1250-10 when unset, 1250-20 or none) says which module is attached:
 * InitInstrument fails with NoHardware unless it is the 1250-10. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include <time.h>

#define OK 0
#define NO_HARDWARE 1
#define INVALID_CHANNEL 0x10
#define INVALID_VALUE 0x20
#define MAX_RECORD 1048576u

enum { SINE, TRIANGLE, SQUARE, DC, NOISE };

static struct {
    uint8_t enabled[4], coupling[4];
    double sensitivity[4], trig_level[4];
    uint32_t record_length, post_samples, trig_timeout, gen_mode;
    double sample_freq;
    uint8_t resolution, measure_mode, trig_source, trig_mode;
    int64_t trig_or, trig_and;
    uint16_t gen_type, gen_output_on, gen_enable;
    double gen_amplitude, gen_offset, gen_symmetry, gen_frequency;
    double *data[4];
    uint32_t data_len;
    uint16_t ready, triggered;
} s;

static double t_origin = -1;

static double now(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    double t = ts.tv_sec + ts.tv_nsec * 1e-9;
    if (t_origin < 0) t_origin = t;
    return t - t_origin;
}

static int bad_channel(unsigned ch) { return ch < 1 || ch > 3; }

/* Mean of the unit waveform, removed by AC coupling together with the offset. */
static double shape_mean(void)
{
    return s.gen_type == SQUARE ? s.gen_symmetry / 50.0 - 1 : 0;
}

/* Generator output in volts at time t (0 V while the output is off). */
static double generator(double t)
{
    if (!(s.gen_enable && s.gen_output_on)) return 0;
    /* SetFuncGenSymmetry keeps the symmetry within 0..100. */
    double sym = s.gen_symmetry / 100.0, a = s.gen_amplitude, p = t * s.gen_frequency;
    p -= floor(p);
    switch (s.gen_type) {
    case SINE: return s.gen_offset + a * sin(2 * M_PI * p);
    case TRIANGLE:
        if (p < sym) return s.gen_offset + a * (2 * p / sym - 1);
        return s.gen_offset + a * (1 - 2 * (p - sym) / (1 - sym));
    case SQUARE: return s.gen_offset + (p < sym ? a : -a);
    case NOISE: {
        uint64_t x = (uint64_t)(t * 1e9) * 0x9E3779B97F4A7C15ull + 0x2545F4914F6CDD1Dull;
        x ^= x >> 31; x *= 0xBF58476D1CE4E5B9ull; x ^= x >> 29;
        return s.gen_offset + a * ((double)(x >> 11) / 4503599627370496.0 - 1);
    }
    default: return s.gen_offset;
    }
}

/* What input channel ch measures at time t: coupling and range applied. */
static double input(int ch, double t)
{
    double v = generator(t);
    if ((s.coupling[ch] == 2 || s.coupling[ch] == 8) && s.gen_enable && s.gen_output_on)
        v -= s.gen_offset + s.gen_amplitude * shape_mean();
    if (v > s.sensitivity[ch]) v = s.sensitivity[ch];
    if (v < -s.sensitivity[ch]) v = -s.sensitivity[ch];
    return v;
}

static int crossed(int ch, double level, double a, double b)
{
    double va = input(ch, a), vb = input(ch, b);
    return s.trig_mode == 0 ? (va < level && vb >= level) : (va > level && vb <= level);
}

/* First crossing of the trigger level on the source channel within one period from t0. */
static int find_trigger(double t0, double *t_cross)
{
    if (s.trig_source > 2 || s.gen_frequency <= 0 || s.gen_type == DC) return 0;
    int ch = s.trig_source + 1, steps = 4096;
    double level = s.trig_level[ch], dt = 1.01 / s.gen_frequency / steps;
    for (int i = 0; i < steps; i++) {
        double a = t0 + i * dt, b = a + dt;
        if (!crossed(ch, level, a, b)) continue;
        for (int k = 0; k < 60; k++) {
            double m = (a + b) / 2;
            if (crossed(ch, level, a, m)) b = m; else a = m;
        }
        *t_cross = b;
        return 1;
    }
    return 0;
}

static void defaults(void)
{
    free(s.data[1]); free(s.data[2]); free(s.data[3]);
    memset(&s, 0, sizeof s);
    for (int ch = 1; ch <= 3; ch++) {
        s.enabled[ch] = 1;
        s.coupling[ch] = 1;
        s.sensitivity[ch] = 8.0;
    }
    s.record_length = 1000;
    s.post_samples = 1000;
    s.sample_freq = 1e6;
    s.resolution = 8;
    s.trig_timeout = 100;
    s.gen_amplitude = 1;
    s.gen_symmetry = 50;
    s.gen_frequency = 1000;
}

uint16_t InitInstrument(uint16_t add)
{
    const char *m = getenv("RALTALIA_MODULE");
    if (m && *m && strcmp(m, "1250-10") != 0) return NO_HARDWARE;
    defaults();
    return OK;
}

uint16_t ExitInstrument(void) { return OK; }

uint16_t SetSensitivity(uint8_t ch, double *v)
{
    if (bad_channel(ch)) return INVALID_CHANNEL;
    if (!(*v > 0)) return INVALID_VALUE;
    s.sensitivity[ch] = *v;
    return OK;
}

uint16_t GetSensitivity(uint8_t ch, double *v)
{
    if (bad_channel(ch)) return INVALID_CHANNEL;
    *v = s.sensitivity[ch];
    return OK;
}

uint16_t SetCoupling(uint8_t ch, uint8_t c)
{
    if (bad_channel(ch)) return INVALID_CHANNEL;
    s.coupling[ch] = c;
    return OK;
}

uint16_t GetCoupling(uint8_t ch, uint8_t *c)
{
    if (bad_channel(ch)) return INVALID_CHANNEL;
    *c = s.coupling[ch];
    return OK;
}

uint16_t SetRecordLength(uint32_t n)
{
    s.record_length = n < 1 ? 1 : n > MAX_RECORD ? MAX_RECORD : n;
    return OK;
}

uint32_t GetRecordLength(void) { return s.record_length; }

uint16_t SetPostSamples(uint32_t n) { s.post_samples = n; return OK; }

uint32_t GetPostSamples(void) { return s.post_samples; }

uint16_t SetSampleFrequencyF(double *f)
{
    if (*f > 0) s.sample_freq = *f;
    return OK;
}

double GetSampleFrequencyF(void) { return s.sample_freq; }

uint16_t SetResolution(uint8_t r) { s.resolution = r; return OK; }

uint16_t SetMeasureMode(uint8_t m) { s.measure_mode = m; return OK; }

uint16_t SetTriggerSource(uint8_t src)
{
    if (src > 2 && src != 5) return INVALID_VALUE;
    s.trig_source = src;
    return OK;
}

uint16_t GetTriggerSource(uint8_t *src) { *src = s.trig_source; return OK; }

uint16_t SetTriggerSourceOR(int32_t mask) { s.trig_or = mask; return OK; }

uint16_t SetTriggerSourceAND(int32_t mask) { s.trig_and = mask; return OK; }

uint16_t SetTriggerMode(uint8_t m)
{
    if (m > 1) return INVALID_VALUE;
    s.trig_mode = m;
    return OK;
}

uint16_t GetTriggerMode(uint8_t *m) { *m = s.trig_mode; return OK; }

uint16_t SetTriggerLevel(uint8_t ch, double level)
{
    if (bad_channel(ch)) return INVALID_CHANNEL;
    if (level == level) s.trig_level[ch] = level;
    return OK;
}

uint16_t GetTriggerLevel(uint8_t ch, double *level)
{
    if (bad_channel(ch)) return INVALID_CHANNEL;
    *level = s.trig_level[ch];
    return OK;
}

uint16_t SetTriggerTimeOut(uint32_t ms) { s.trig_timeout = ms; return OK; }

uint32_t GetTriggerTimeOut(void) { return s.trig_timeout; }

uint16_t ADC_Start(void)
{
    uint32_t n = s.record_length, post = s.post_samples > n ? n : s.post_samples;
    double t0 = now(), t = t0;
    s.triggered = (uint16_t)find_trigger(t0, &t);
    if (!s.triggered) t = t0 + (double)(n - post) / s.sample_freq;
    for (int ch = 1; ch <= 3; ch++) {
        double *d = realloc(s.data[ch], n * sizeof(double));
        if (!d) return INVALID_VALUE;
        s.data[ch] = d;
        for (uint32_t i = 0; i < n; i++)
            d[i] = s.enabled[ch] ? input(ch, t + ((double)i - (double)(n - post)) / s.sample_freq) : 0;
    }
    s.data_len = n;
    s.ready = 1;
    return OK;
}

uint16_t ADC_Abort(void) { s.ready = 0; return OK; }

uint16_t ADC_Ready(void) { return s.ready; }

uint16_t ADC_ForceTrig(void) { return OK; }

uint16_t ADC_Triggered(void) { return s.triggered; }

uint16_t ADC_GetDataVoltCh(uint16_t ch, double *data)
{
    if (bad_channel(ch)) return INVALID_CHANNEL;
    uint32_t n = s.record_length;
    for (uint32_t i = 0; i < n; i++)
        data[i] = i < s.data_len && s.data[ch] ? s.data[ch][i] : 0;
    return OK;
}

uint16_t SetChEnabled(uint16_t ch, uint8_t on)
{
    if (bad_channel(ch)) return INVALID_CHANNEL;
    s.enabled[ch] = on != 0;
    return OK;
}

uint16_t GetChEnabled(uint16_t ch, uint8_t *on)
{
    if (bad_channel(ch)) return INVALID_CHANNEL;
    *on = s.enabled[ch];
    return OK;
}

uint16_t SetFuncGenSignalType(uint16_t type)
{
    if (type > NOISE) return INVALID_VALUE;
    s.gen_type = type;
    return OK;
}

uint16_t GetFuncGenSignalType(uint16_t *type) { *type = s.gen_type; return OK; }

uint16_t SetFuncGenAmplitude(double a)
{
    if (a == a) s.gen_amplitude = fabs(a);
    return OK;
}

uint16_t GetFuncGenAmplitude(double *a) { *a = s.gen_amplitude; return OK; }

uint16_t SetFuncGenDCOffset(double o)
{
    if (o == o) s.gen_offset = o;
    return OK;
}

uint16_t GetFuncGenDCOffset(double *o) { *o = s.gen_offset; return OK; }

uint16_t SetFuncGenSymmetry(double sym)
{
    if (sym == sym) s.gen_symmetry = sym < 0 ? 0 : sym > 100 ? 100 : sym;
    return OK;
}

uint16_t GetFuncGenSymmetry(double *sym) { *sym = s.gen_symmetry; return OK; }

uint16_t SetFuncGenFrequency(double *f)
{
    if (*f > 0) s.gen_frequency = *f;
    return OK;
}

uint16_t GetFuncGenFrequency(double *f) { *f = s.gen_frequency; return OK; }

uint16_t SetFuncGenOutputOn(uint16_t on) { s.gen_output_on = on != 0; return OK; }

uint16_t GetFuncGenOutputOn(uint16_t *on) { *on = s.gen_output_on; return OK; }

uint16_t SetFuncGenEnable(uint16_t on) { s.gen_enable = on != 0; return OK; }

uint16_t GetFuncGenEnable(uint16_t *on) { *on = s.gen_enable; return OK; }

uint16_t SetFuncGenMode(uint32_t mode) { s.gen_mode = mode; return OK; }
