-- prc_ptv_mantenimiento_compra_tmp (clsCompraTMP): compras temporales, borradores de una compra o de una devolucion,
-- con su cabecera (ptv_compra_tmp, COH_ID) y sus lineas (ptv_det_compra_tmp, COM_ID).
--   INSERT: cabecera de una compra; devuelve su COH_ID. INSERT_LINE: linea de la cabecera COH_ID; devuelve su COM_ID.
--   UPDATE_LINE: cantidad recibida de una linea; funUpdateSaldo no envia otro id, COH_ID trae el COM_ID de la linea.
--   INSERT_DEV: cabecera (estado 1) de una devolucion; devuelve su COH_ID.
--   INSERT_DEV_LINE: copia las lineas del documento de compra DOC_ID (ptv_compra) a la cabecera COH_ID, que toma del
--     documento su proveedor, empresa, factura, autorizacion y fecha; devuelve las lineas copiadas.
-- Sentencias elegidas para los metodos que reciben la sentencia:
--   funBorrar: BORRAR, la cabecera COH_ID de la empresa COM_EMPRESA con sus lineas; devuelve las cabeceras borradas.
--   funSelect: SELECT, las cabeceras del proveedor COM_TER_ID (0: todos), factura COM_FACTURA, empresa y estado
--     COM_ESTADO, con el total de sus lineas (COM_TOTAL).
--   funSelectUno: SELECT_UNO, las lineas de la cabecera COH_ID (0: todas) con factura COM_FACTURA.
DELIMITER //
CREATE PROCEDURE prc_ptv_mantenimiento_compra_tmp(
    IN varSentencia VARCHAR(50),
    IN COH_ID INT,
    IN DOC_ID INT,
    IN COM_TER_ID INT,
    IN COM_ESTADO INT,
    IN COM_EMPRESA INT,
    IN COM_FACTURA VARCHAR(50),
    IN COM_AUTORIZACION VARCHAR(100),
    IN COM_FECHA_FACTURA DATETIME,
    IN COM_FECHA_AUTORIZACION DATETIME,
    IN COM_CODIGO_PROD VARCHAR(50),
    IN COM_PRODUCTO VARCHAR(300),
    IN COM_UM VARCHAR(50),
    IN COM_FACTOR INT,
    IN COM_PVF DECIMAL(18,4),
    IN COM_DESCUENTO DECIMAL(18,4),
    IN COM_BONIFICACION INT,
    IN COM_COSTO DECIMAL(18,4),
    IN COM_PVP DECIMAL(18,4),
    IN COM_CANTIDAD_SOLICITADA INT,
    IN COM_CANTIDAD_RECIBIDA INT,
    IN COM_SUBTOTAL DECIMAL(18,4),
    IN COM_LOTE VARCHAR(50),
    IN COM_FECHA_ELABORA DATETIME,
    IN COM_FECHA_CADUCA DATETIME,
    IN COM_PED_ID INT,
    IN COM_PRD_IVA INT,
    IN COM_PRU_ID INT,
    IN COM_PRU_FACTOR INT,
    IN COM_PRD_ID INT,
    IN COM_SUBTOTALBRUTO DECIMAL(18,4),
    IN COM_TOTALDESC DECIMAL(18,4),
    IN COM_BASE0 DECIMAL(18,4),
    IN COM_BASEIVA DECIMAL(18,4),
    IN COM_IVA DECIMAL(18,4),
    IN COM_TOTAL DECIMAL(18,4),
    IN COM_DESCACT DECIMAL(18,4),
    IN COM_DESCCOM DECIMAL(18,4),
    IN COM_DESCVEN DECIMAL(18,4),
    IN COM_USUARIO_CREA VARCHAR(50),
    IN COM_CANTIDAD_ORIGINAL INT)
BEGIN
    DECLARE intCohID INT DEFAULT COH_ID;
    DECLARE intDocID INT DEFAULT DOC_ID;
    DECLARE intEmpresa INT DEFAULT COM_EMPRESA;
    DECLARE intTerID INT DEFAULT COM_TER_ID;
    DECLARE varFactura VARCHAR(50) DEFAULT COM_FACTURA;
    DECLARE intEstado INT DEFAULT COM_ESTADO;
    DECLARE intRecibida INT DEFAULT COM_CANTIDAD_RECIBIDA;
    DECLARE varUsuario VARCHAR(50) DEFAULT COM_USUARIO_CREA;
    CASE
    WHEN varSentencia IN ('INSERT', 'INSERT_DEV') THEN
        INSERT INTO ptv_compra_tmp (DOC_ID, COM_TER_ID, COM_ESTADO, COM_EMPRESA, COM_FACTURA, COM_AUTORIZACION, COM_FECHA_FACTURA,
            COM_FECHA_AUTORIZACION, COM_USUARIO_CREA, COM_FECHA_CREA)
        VALUES (intDocID, intTerID, IF(varSentencia = 'INSERT_DEV', 1, intEstado), intEmpresa, varFactura, COM_AUTORIZACION,
            COM_FECHA_FACTURA, COM_FECHA_AUTORIZACION, varUsuario, NOW());
        SELECT LAST_INSERT_ID() AS COH_ID;
    WHEN varSentencia = 'INSERT_LINE' THEN
        INSERT INTO ptv_det_compra_tmp (COH_ID, COM_CODIGO_PROD, COM_PRODUCTO, COM_UM, COM_FACTOR, COM_PVF, COM_DESCUENTO,
            COM_BONIFICACION, COM_COSTO, COM_PVP, COM_CANTIDAD_SOLICITADA, COM_CANTIDAD_RECIBIDA, COM_CANTIDAD_ORIGINAL, COM_SUBTOTAL,
            COM_LOTE, COM_FECHA_ELABORA, COM_FECHA_CADUCA, COM_PED_ID, COM_PRD_IVA, COM_PRU_ID, COM_PRU_FACTOR, COM_PRD_ID,
            COM_SUBTOTALBRUTO, COM_TOTALDESC, COM_BASE0, COM_BASEIVA, COM_IVA, COM_TOTAL, COM_DESCACT, COM_DESCCOM, COM_DESCVEN,
            COM_USUARIO_CREA, COM_FECHA_CREA)
        VALUES (intCohID, COM_CODIGO_PROD, COM_PRODUCTO, COM_UM, COM_FACTOR, COM_PVF, COM_DESCUENTO, COM_BONIFICACION, COM_COSTO,
            COM_PVP, COM_CANTIDAD_SOLICITADA, intRecibida, COM_CANTIDAD_ORIGINAL, COM_SUBTOTAL, COM_LOTE, COM_FECHA_ELABORA,
            COM_FECHA_CADUCA, COM_PED_ID, COM_PRD_IVA, COM_PRU_ID, COM_PRU_FACTOR, COM_PRD_ID, COM_SUBTOTALBRUTO, COM_TOTALDESC,
            COM_BASE0, COM_BASEIVA, COM_IVA, COM_TOTAL, COM_DESCACT, COM_DESCCOM, COM_DESCVEN, varUsuario, NOW());
        SELECT LAST_INSERT_ID() AS COM_ID;
    WHEN varSentencia = 'UPDATE_LINE' THEN
        UPDATE ptv_det_compra_tmp d
        SET d.COM_CANTIDAD_RECIBIDA = intRecibida, d.COM_USUARIO_MODIFICA = varUsuario, d.COM_FECHA_MODIFICA = NOW()
        WHERE d.COM_ID = intCohID;
        SELECT intCohID AS COM_ID;
    WHEN varSentencia = 'INSERT_DEV_LINE' THEN
        UPDATE ptv_compra_tmp h JOIN ptv_documento o ON o.DOC_ID = intDocID
        SET h.DOC_ID = o.DOC_ID, h.COM_TER_ID = o.DOC_TER_ID, h.COM_EMPRESA = o.DOC_EMP_ID, h.COM_FACTURA = o.DOC_REFERENCIA,
            h.COM_AUTORIZACION = o.DOC_AUTORIZACION, h.COM_FECHA_FACTURA = o.DOC_FECHA
        WHERE h.COH_ID = intCohID;
        INSERT INTO ptv_det_compra_tmp (COH_ID, COM_CODIGO_PROD, COM_PRODUCTO, COM_UM, COM_FACTOR, COM_PVF, COM_DESCUENTO,
            COM_BONIFICACION, COM_COSTO, COM_PVP, COM_CANTIDAD_SOLICITADA, COM_CANTIDAD_RECIBIDA, COM_CANTIDAD_ORIGINAL, COM_SUBTOTAL,
            COM_LOTE, COM_FECHA_ELABORA, COM_FECHA_CADUCA, COM_PRD_IVA, COM_PRU_ID, COM_PRU_FACTOR, COM_PRD_ID, COM_IVA, COM_TOTAL,
            COM_USUARIO_CREA, COM_FECHA_CREA)
        SELECT intCohID, c.COM_CODIGO_PROD, c.COM_PRODUCTO, c.COM_UM, c.COM_FACTOR, c.COM_PVF, c.COM_DESCUENTO, c.COM_BONIFICACION,
               c.COM_COSTO, c.COM_PVP, c.COM_CANTIDAD, c.COM_CANTIDAD, c.COM_CANTIDAD, c.COM_SUBTOTAL, c.COM_LOTE, c.COM_FECHA_ELABORA,
               c.COM_FECHA_CADUCA, c.COM_PRD_IVA, c.COM_PRU_ID, c.COM_PRU_FACTOR, c.COM_PRD_ID, c.COM_IVA, c.COM_TOTAL, varUsuario, NOW()
        FROM ptv_compra c
        WHERE c.DOC_ID = intDocID
        ORDER BY c.COM_ID;
        SELECT ROW_COUNT() AS FILAS;
    WHEN varSentencia = 'BORRAR' THEN
        DELETE d FROM ptv_det_compra_tmp d JOIN ptv_compra_tmp h ON h.COH_ID = d.COH_ID
        WHERE h.COH_ID = intCohID AND h.COM_EMPRESA = intEmpresa;
        DELETE h FROM ptv_compra_tmp h WHERE h.COH_ID = intCohID AND h.COM_EMPRESA = intEmpresa;
        SELECT ROW_COUNT() AS FILAS;
    WHEN varSentencia = 'SELECT' THEN
        SELECT h.COH_ID, h.DOC_ID, NULL AS COM_ID, h.COM_EMPRESA, h.COM_TER_ID, h.COM_FACTURA, h.COM_AUTORIZACION, h.COM_FECHA_FACTURA,
               h.COM_FECHA_AUTORIZACION, (SELECT SUM(d.COM_TOTAL) FROM ptv_det_compra_tmp d WHERE d.COH_ID = h.COH_ID) AS COM_TOTAL,
               h.COM_USUARIO_CREA
        FROM ptv_compra_tmp h
        WHERE (IFNULL(intTerID, 0) = 0 OR h.COM_TER_ID = intTerID)
          AND IFNULL(h.COM_FACTURA, '') LIKE CONCAT('%', IFNULL(varFactura, ''), '%')
          AND h.COM_EMPRESA = intEmpresa AND h.COM_ESTADO = intEstado
        ORDER BY h.COH_ID;
    WHEN varSentencia = 'SELECT_UNO' THEN
        SELECT h.COH_ID, h.DOC_ID, h.COM_ESTADO, h.COM_EMPRESA, h.COM_TER_ID, h.COM_FACTURA, h.COM_AUTORIZACION, h.COM_FECHA_FACTURA,
               h.COM_FECHA_AUTORIZACION, d.COM_ID, d.COM_CODIGO_PROD, d.COM_PRODUCTO, d.COM_UM, d.COM_FACTOR, d.COM_PVF, d.COM_DESCUENTO,
               d.COM_BONIFICACION, d.COM_COSTO, d.COM_PVP, d.COM_CANTIDAD_SOLICITADA, d.COM_CANTIDAD_RECIBIDA, d.COM_SUBTOTAL, d.COM_LOTE,
               d.COM_FECHA_ELABORA, d.COM_FECHA_CADUCA, d.COM_PED_ID, d.COM_PRD_IVA, d.COM_PRU_ID, d.COM_PRU_FACTOR, d.COM_PRD_ID,
               d.COM_SUBTOTALBRUTO, d.COM_TOTALDESC, d.COM_BASE0, d.COM_BASEIVA, d.COM_IVA, d.COM_TOTAL, d.COM_USUARIO_CREA,
               d.COM_DESCACT, d.COM_DESCCOM, d.COM_DESCVEN, d.COM_CANTIDAD_ORIGINAL
        FROM ptv_compra_tmp h
        JOIN ptv_det_compra_tmp d ON d.COH_ID = h.COH_ID
        WHERE (IFNULL(intCohID, 0) = 0 OR h.COH_ID = intCohID)
          AND IFNULL(h.COM_FACTURA, '') LIKE CONCAT('%', IFNULL(varFactura, ''), '%')
        ORDER BY d.COM_ID;
    ELSE
        CALL prc_sentencia_desconocida('prc_ptv_mantenimiento_compra_tmp', varSentencia);
    END CASE;
END //
DELIMITER ;
